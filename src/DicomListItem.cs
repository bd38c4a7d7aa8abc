/*
 * Carries one series row's patient and study fields and renders its frames from the DICOM file
 * named by FileName. The file is opened on first use and kept, and the frame count is worked out
 * once and cached, with 0 standing for an unreadable file.
 */
using Dicom;
using Dicom.Imaging;
using System;
using System.Drawing;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// tb_cstore中的一个序列
    /// </summary>
    public class DicomListItem
    {
        public long Id { get; set; }
        public string Accno { get; set; }
        public string Name { get; set; }
        public string PatientId { get; set; }
        public string Gender { get; set; }
        public DateTime Birthday { get; set; }
        public DateTime StudyDate { get; set; }
        public string Modaility { get; set; }
        public string FileName { get; set; }
        public string Uuid { get; set; }
        public long Index { get; set; }

        private DicomFile _dicomFile;
        /// <summary>
        /// 第一次使用时从FileName打开
        /// </summary>
        public DicomFile DicomFile
        {
            get
            {
                // If Open throws, the field stays null, so the next access tries the file again.
                if (_dicomFile == null)
                {
                    _dicomFile = DicomFile.Open(FileName);
                }
                return _dicomFile;
            }
        }

        /// <summary>
        /// -1 means not computed yet; any value from 0 up is returned as is on later calls.
        /// </summary>
        private int _imgCount = -1;
        /// <summary>
        /// 图像帧数，文件读取失败时为0
        /// </summary>
        public int ImgCount
        {
            get
            {
                if (_imgCount < 0)
                {
                    try
                    {
                        // DicomFile is read inside the try, so a file that fails to open also ends
                        // here with a count of 0.
                        _imgCount = new DicomImage(DicomFile.Dataset, 0).NumberOfFrames;
                    }
                    catch (Exception)
                    {
                        _imgCount = 0;
                    }
                }
                return _imgCount;
            }
        }

        /// <summary>
        /// 获取指定帧的图像
        /// </summary>
        /// <param name="frame">帧序号，从0开始</param>
        /// <param name="isNeedInfo">是否在图像上显示患者信息和帧号</param>
        public Image GetImage(int frame, bool isNeedInfo)
        {
            Bitmap bmp = new DicomImage(DicomFile.Dataset, frame).RenderImage(frame).AsClonedBitmap();
            if (isNeedInfo)
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, bmp.Height / 40)))
                {
                    string info = string.Format("{0}\n{1}\n{2:yyyy-MM-dd}", Name, PatientId, StudyDate);
                    g.DrawString(info, font, Brushes.White, 2, 2);
                    // Frame 0 of a 30-frame series reads "1/30".
                    string num = string.Format("{0}/{1}", frame + 1, ImgCount);
                    SizeF size = g.MeasureString(num, font);
                    // MeasureString sizes the counter so it sits 2 pixels in from the bottom-right
                    // corner, the same margin as the top-left text.
                    g.DrawString(num, font, Brushes.White, bmp.Width - size.Width - 2, bmp.Height - size.Height - 2);
                }
            }
            return bmp;
        }
    }
}
