/*
 * Lays out a grid of PicItemControl cells over a DicomList, one series per cell, and serves each
 * cell's frame images from a two-level cache. Setting List reloads FileConfig, fills one cover
 * image per series and the initial per-series frame lists, then rebuilds the grid through
 * SetCells. For a series not yet loaded, frame lookups use the cover image for frame 0. Other
 * frames are either read one at a time (series above StaticConfig.threshold frames) or loaded and
 * cached for the whole series. Index is the series number of the top-left cell, kept at a page
 * start. Playback and navigation commands go to the selected cell, and save and send commands act
 * on the series in SelectedIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// A TableLayoutPanel whose cells are PicItemControl instances, each built with a reference
    /// back to this table; every cell loop casts the control at (col, row) and skips anything that
    /// is not a PicItemControl.
    /// </summary>
    public class PicTable : TableLayoutPanel
    {
        /// <summary>
        /// Backing field for List; the getter creates an empty DicomList on first read, so List
        /// itself is never null, but only the setter fills the image caches and rebuilds the cells.
        /// </summary>
        private DicomList _list = null;
        /// <summary>
        /// 封面图
        /// </summary>
        private List<Image> _coverImgs = null;

        /// <summary>
        /// 所有图像
        /// </summary>
        private List<List<Image>> _imgs = null;
        /// <summary>
        /// 选中的序列序号
        /// </summary>
        private List<int> _selectedIndex = null;
        /// <summary>
        /// 每个文件的图像数
        /// </summary>
        private List<int> _picCouts;


        /// <summary>
        /// Series number shown in the top-left cell; SetCells and UpdateData round it down to a
        /// multiple of rows times columns, so on a 2x3 grid an Index of 7 becomes 6.
        /// </summary>
        private int _index = 0;


        /// <summary>
        /// Page start used at the previous layout or refresh; UpdateData compares the new page
        /// start with it to choose between a full reload and a plain refresh of the cells.
        /// </summary>
        private int _lastIndex = 0;
        /// <summary>
        /// Set by Play, ContinuePlay and RevPlay and cleared by Pause and Stop; the Fps setter
        /// reads it to decide whether playback must be restarted at the new rate.
        /// </summary>
        private bool _isPlaying = false;
        public MainFile mainfile;
        /// <summary>
        /// Tip texts passed to each visited cell through Tipadd in the selection and refresh loops;
        /// null until Textt is set.
        /// </summary>
        public List<string> _Textt;

        private System.Windows.Forms.Timer timer1;
        private IContainer components = null;


        /// <summary>
        /// Write-only; a new list reaches the cells only at the next loop that calls Tipadd on
        /// them.
        /// </summary>
        public List<string> Textt
        {
            set { _Textt = value; }

        }
        //播放速度
        private int _fps = 1;
        /// <summary>
        /// The getter turns a stored zero or negative rate into 1, so Fps is at least 1; the setter
        /// also copies the raw value into FileConfig.Instance when an instance exists.
        /// </summary>
        public int Fps
        {
            get
            {
                if (_fps <= 0)
                    _fps = 1;
                return _fps;
            }
            set
            {
                _fps = value;
                if (FileConfig.Instance != null)
                {
                    FileConfig.Instance.Fps = value;
                }
                // A rate change during playback restarts it at the new rate; after Pause or Stop
                // the rate is only stored.
                if (_isPlaying)
                {
                    Pause();
                    ContinuePlay();
                }
            }
        }



        /// <summary>
        /// 设置DICOM数据源
        /// </summary>
        public DicomList List
        {
            // The getter's lazily created list is reused later, while the setter replaces the list
            // and resets both image caches from it.
            get
            {
                if (_list == null)
                {
                    _list = new DicomList();

                }
                return _list;
            }
            set
            {
                _list = value;

                // Config is loaded first because both cache calls below read
                // FileConfig.Instance.IsNeedInfo.
                FileConfig.Load();
                // The out parameter fills the per-series frame counts that PicCouts exposes.
                _coverImgs = List.GetCoverImageList(FileConfig.Instance.IsNeedInfo, out _picCouts);
                // Null entries in this list are filled later, on demand, by the GetImgsAt
                // overloads.
                _imgs = List.GetInitImageList();
                // Rebuilds the grid at its current size so every cell is created against the new
                // data.
                UpdateCells();

            }
        }

        /// <summary>
        /// Frame counts from the last List assignment; null before List has been set.
        /// </summary>
        public List<int> PicCouts
        {
            get
            {
                return _picCouts;
            }
        }

        /// <summary>
        /// 获取图片数量的接口
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetPicCoutAt(int index)
        {
            // The count comes from the cached frame list when it is loaded and not empty.
            // Otherwise the series' dataset is opened with fo-dicom's DicomImage and
            // NumberOfFrames is read. An index past the DicomList or a dataset that fails to open
            // gives 0, because the exception is caught. A series not yet loaded is therefore
            // parsed again on each call.
            int cout = 0;
            if (Imgs != null)
            {
                if (Imgs.Count > index)
                {
                    if (Imgs[index] != null)
                    {
                        cout = Imgs[index].Count;
                    }
                }
            }
            if (cout == 0)
            {
                try
                {
                    // Frame 0 is only the frame to decode; NumberOfFrames describes the whole
                    // dataset.
                    Dicom.Imaging.DicomImage dd = new Dicom.Imaging.DicomImage(_list[index].DicomFile.Dataset, 0);
                    cout = dd.NumberOfFrames;

                }
                catch (Exception)
                {
                    cout = 0;
                }
            }
            return cout;
        }

        /// <summary>
        /// 获取全部的图像
        /// </summary>
        public List<List<Image>> Imgs
        {
            // Exposes the cache itself, so callers see and can change the same lists that the
            // lookups below read.
            get
            {
                return _imgs;
            }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { _isPlaying = value; }
        }
        /// <summary>
        /// 获取指定的图像列表
        /// </summary>
        /// <param name="index">指定的图像序号</param>
        /// <returns></returns>
        public List<Image> GetImgsAt(int index)
        {

            // Returns the cached frame list, loading it through GetImageListAt and storing it when
            // the slot is null. Unlike the two-argument overload it does not check the threshold,
            // so a series is cached whatever its frame count. Returns null when the cache is unset
            // or the index is past its end.
            List<Image> imgs = null;
            if (_imgs != null)
            {
                if (_imgs.Count > index)
                {
                    if (_imgs[index] != null)
                    {
                        imgs = _imgs[index];
                    }
                    else
                    {
                        _imgs[index] = List.GetImageListAt(index, FileConfig.Instance.IsNeedInfo);
                        imgs = _imgs[index];
                    }
                }
            }
            return imgs;
        }

        /// <summary>
        /// Wraps the frame in a new Bitmap so the caller can change or dispose the copy without
        /// touching the cached image; the Bitmap constructor throws when the lookup yields null.
        /// </summary>
        public Image GetImagsCloneAt(int index, int keyIndex)
        {
            return new Bitmap(GetImgsAt(index, keyIndex));

        }


        /// <summary>
        /// Writes a frame back along the same path GetImgsAt(index, keyIndex) reads it. The frame
        /// goes into the cached list when the series is loaded, or into the cover list for frame 0
        /// of a series not yet loaded. Other frames are stored only after a series at or below the
        /// threshold has been loaded; above the threshold nothing is stored, so the next read goes
        /// back to the DicomList. Out-of-range indexes are ignored. A frame 0 kept in the cover
        /// list is not what reads return once the series' list has been loaded.
        /// </summary>
        public void SetImgsAt(int index, int keyIndex, Image img)
        {
            if (_imgs != null)
            {
                if (_imgs.Count > index)
                {
                    if (_imgs[index] != null)
                    {
                        if (_imgs[index].Count > keyIndex)
                        {
                            _imgs[index][keyIndex] = img;
                        }
                    }
                    else
                    {
                        if (keyIndex == 0)
                        {
                            if (CoverImgs != null)
                            {
                                if (CoverImgs.Count > index)
                                {
                                    CoverImgs[index] = img;
                                }
                            }
                        }
                        else
                        {
                            if (GetPicCoutAt(index) > StaticConfig.threshold)//大于阈值则自己读取，不存储
                            {

                            }
                            else
                            {
                                _imgs[index] = List.GetImageListAt(index, FileConfig.Instance.IsNeedInfo);
                                if (_imgs[index] != null)
                                {
                                    if (_imgs[index].Count > keyIndex)
                                    {
                                        _imgs[index][keyIndex] = img;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 获取指定的图像
        /// </summary>
        /// <param name="index">指定的图像序号</param>
        /// <param name="keyIndex">指定的图像帧序号</param>
        /// <returns></returns>
        public Image GetImgsAt(int index, int keyIndex)
        {
            // The lookup checks the cached list first. For a series not yet loaded, frame 0 comes
            // from the cover list. Above StaticConfig.threshold frames, one frame is read from the
            // DicomList without caching; otherwise the whole series is loaded, cached and indexed.
            // Say the threshold is 100: frame 5 of a 300-frame series is read alone on every call,
            // while frame 5 of a 40-frame series loads and keeps all 40. Any out-of-range index or
            // failed read gives null.
            Image img = null;
            if (_imgs != null)
            {
                if (_imgs.Count > index)
                {
                    if (_imgs[index] != null)
                    {
                        if (_imgs[index].Count > keyIndex)
                        {
                            img = _imgs[index][keyIndex];
                        }
                    }
                    else
                    {
                        if (keyIndex == 0)
                        {
                            if (CoverImgs != null)
                            {
                                if (CoverImgs.Count > index)
                                {
                                    img = CoverImgs[index];
                                }
                            }
                        }
                        else
                        {
                            //验证图片数大于门阀值是更动态的读取，提高速度
                            if (GetPicCoutAt(index) > StaticConfig.threshold)
                            {
                                try
                                {
                                    img = _list.GetImageAt(index, keyIndex, FileConfig.Instance.IsNeedInfo);
                                }
                                catch (Exception e)
                                {
                                    // Debug.Assert shows the message only in debug builds; in a
                                    // release build the failure just yields null.
                                    System.Diagnostics.Debug.Assert(false, e.Message);
                                    img = null;
                                }
                            }
                            else
                            {
                                _imgs[index] = List.GetImageListAt(index, FileConfig.Instance.IsNeedInfo);
                                if (_imgs[index] != null)
                                {
                                    if (_imgs[index].Count > keyIndex)
                                    {
                                        img = _imgs[index][keyIndex];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return img;

        }

        /// <summary>
        /// Setting it re-checks every cell: a cell is checked exactly when its series number is in
        /// the list. The list is kept by reference, not copied, and must not be null while the grid
        /// has cells.
        /// </summary>
        public List<int> SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                for (int row = 0; row < RowCount; row++)
                {
                    for (int col = 0; col < ColumnCount; col++)
                    {
                        PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                        if (picItem != null)
                        {
                            picItem.Tipadd(_Textt);
                            picItem.Check(_selectedIndex.Contains(picItem.Index));
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Setting it does not touch the cells; UpdateData or SetCells applies the new value.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public List<Image> CoverImgs
        {
            get
            {
                return _coverImgs;
            }
        }

        /// <summary>
        /// Starts with an empty selection and a single cell.
        /// </summary>
        public PicTable()
        {
            InitializeComponent();
            SelectedIndex = new List<int>();
            SetCells(1, 1);
        }

        /// <summary>
        /// Rebuilds every cell at the current row and column counts. Through SetCells this also
        /// pauses playback and moves Index to a page start.
        /// </summary>
        public void UpdateCells()
        {

            SetCells(RowCount, ColumnCount);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void UpdateData()
        {
            // Rounds Index down to its page start and gives each cell the series number Index +
            // ColumnCount*row + col. Cells reload fully through InitData when the page moved by at
            // least one page size, and otherwise only refresh. Example on a 2x2 grid: Index 5
            // becomes 4, and from a previous page start of 0 the distance 4 equals the page size,
            // so every cell reinitialises. With zero rows or columns, Index is left as it is.
            bool is_init = false;
            if (RowCount * ColumnCount != 0)
            {
                Index = Index / (RowCount * ColumnCount) * (RowCount * ColumnCount);
                is_init = Math.Abs(Index - _lastIndex) >= RowCount * ColumnCount;
                _lastIndex = Index;
            }

            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {

                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;


                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        picItem.Index = Index + ColumnCount * row + col;
                        if (is_init)
                            picItem.InitData();
                        else
                            picItem.UpdateData();
                    }
                }
            }
        }


        /// <summary>
        /// 全部去掉选中的标记
        /// </summary>
        public void UnSelectAll()
        {
            // Clears the IsSelected mark on the cells only; SelectedIndex keeps its contents.
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        picItem.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the cells whose series number lies in the inclusive range; cells outside it keep
        /// their state, and series not on the current page are not affected.
        /// </summary>
        public void CheckBoxSelect(int indexStart, int indexEnd)
        {
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        if (picItem.Index >= indexStart && picItem.Index <= indexEnd)
                        {
                            picItem.Check(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects by running the cell's normal-click handler with null arguments; nothing happens
        /// when the series is not on the current page.
        /// </summary>
        public void SingleSelect(int index)
        {
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        if (picItem.Index == index)
                        {
                            picItem.onNormalClick(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every cell without stopping, so with several selected cells the last one in
        /// row-major order wins, while GetSelectControl returns the first; returns false and index
        /// 0 when no cell is selected.
        /// </summary>
        public bool GetSelectIndex(out int index)
        {
            bool bo = false;
            index = 0;
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        if (picItem.IsSelected)
                        {
                            bo = true;
                            index = picItem.Index;
                        }
                    }
                }
            }
            return bo;
        }

        /// <summary>
        /// Returns the first selected cell in row-major order, or null. Each playback and
        /// navigation command below acts only on this cell.
        /// </summary>
        public PicItemControl GetSelectControl()
        {

            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl picItem = GetControlFromPosition(col, row) as PicItemControl;
                    if (picItem != null)
                    {
                        picItem.Tipadd(_Textt);
                        if (picItem.IsSelected)
                            return picItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 设置行列数和图像列数
        /// </summary>
        /// <param name="RowNumber"></param>
        /// <param name="ColNumber"></param>
        public void SetCells(int RowNumber, int ColNumber)
        {
            // Existing cells are paused before they are disposed below. The selected cell's
            // series, if any, becomes the anchor, and Index is rounded down to a multiple of the
            // new page size. With series 7 selected and a new 3x2 grid, Index becomes 6 and the
            // new cells show series 6 to 11.
            Pause();
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                Index = item.Index;
            }
            if (RowNumber * ColNumber != 0)
            {
                Index = Index / (RowNumber * ColNumber) * (RowNumber * ColNumber);
            }
            // Matching the page start here makes the next UpdateData refresh the new cells instead
            // of reinitialising them.
            _lastIndex = Index;
            // Hidden while rows, columns and cells are rebuilt, then shown again at the end.
            Visible = false;
            ColumnCount = ColNumber;
            //清除列信息
            ColumnStyles.Clear();
            for (int i = 0; i < ColNumber; i++)
            {
                // Equal percentage widths: 3 columns get 33.3% each. A ColNumber of 0 adds no
                // styles.
                ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / (ColNumber)));

            }
            //清除行信息
            RowCount = RowNumber;
            RowStyles.Clear();
            for (int i = 0; i < RowNumber; i++)
            {
                RowStyles.Add(new RowStyle(SizeType.Percent, 100F / (RowNumber)));

            }
            //清除控件
            for (int i = Controls.Count - 1; i >= 0; i--) Controls[i].Dispose();
            // The loop above runs backwards because disposing a child also removes it from
            // Controls; Clear on its own would remove controls without disposing them.
            Controls.Clear();
            for (int row = 0; row < RowNumber; row++)
            {
                for (int col = 0; col < ColNumber; col++)
                {


                    // Cells are numbered row-major from Index: on a 2x3 grid at Index 6, the cell
                    // at row 1, column 2 shows series 6 + 3 + 2 = 11.
                    this.Controls.Add(new PicItemControl(_index + row * ColNumber + col, this), col, row);
                }
            }
            Visible = true;
        }

        private PicItemControl GetFirstPicItem()
        {
            PicItemControl item = GetControlFromPosition(0, 0) as PicItemControl;
            return item;
        }

        /// <summary>
        /// Only the selected cell starts playing, and IsPlaying becomes true even when no cell is
        /// selected.
        /// </summary>
        public void Play()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.Play(_fps);
            }
            IsPlaying = true;
        }


        /// <summary>
        /// Like Play, sets IsPlaying even when no cell is selected. PartPlay leaves IsPlaying
        /// unchanged.
        /// </summary>
        public void ContinuePlay()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.ContinuePlay(_fps);
            }
            IsPlaying = true;
        }


        public void PartPlay()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.PartPlay(_fps);
            }

        }


        /// <summary>
        /// Same pattern as Play, started through the cell's reverse playback.
        /// </summary>
        public void RevPlay()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.RevPlay(_fps);
            }
            IsPlaying = true;
        }

        /// <summary>
        /// Pauses every cell and clears IsPlaying.
        /// </summary>
        public void Pause()
        {
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl item = GetControlFromPosition(col, row) as PicItemControl;
                    if (item != null)
                    {
                        item.Pause();
                    }
                }
            }
            IsPlaying = false;
        }






        /// <summary>
        /// Stops every cell, not only the selected one, and clears IsPlaying.
        /// </summary>
        public void Stop()
        {
            for (int row = 0; row < RowCount; row++)
            {
                for (int col = 0; col < ColumnCount; col++)
                {
                    PicItemControl item = GetControlFromPosition(col, row) as PicItemControl;
                    if (item != null)
                    {
                        item.Stop();
                    }
                }
            }
            IsPlaying = false;
        }




        /// <summary>
        /// Navigation acts on the selected cell only and does nothing when no cell is selected.
        /// </summary>
        public void Next()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.Next();
            }
        }


        public void Pre()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.Pre();
            }

        }

        public void Last()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.Last();
            }

        }

        public void First()
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.First();
            }



        }

        public void GoTo(int frame)
        {
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                item.GoTo(frame);
            }

        }

        /// <summary>
        /// Lets other code raise this table's Click event as if the table itself had been clicked.
        /// </summary>
        public void TriggerClick(EventArgs e)
        {
            this.OnClick(e);
        }

        public void TriggerMouseDown(MouseEventArgs e)
        {
            // A null MouseEventArgs is dropped, so no MouseDown event is raised for it.
            if (e != null)
                this.OnMouseDown(e);
        }



        /// <summary>
        /// The dialog gets this table and the base file name; SavePics is called before ShowDialog,
        /// which then blocks until the dialog is closed.
        /// </summary>
        public void SaveImages(string fileName)
        {
            ProcessBarDlg dlg = new ProcessBarDlg(this, fileName);//保存所有
            dlg.SavePics();
            dlg.ShowDialog();
        }

        /// <summary>
        /// 保存当前图像
        /// </summary>
        /// <param name="fileName">保存的路径和文件名</param>
        public void SaveCurImage(string fileName)
        {
            // Saves the selected cell's current frame as JPEG, named with its 1-based frame number
            // in three digits: base name "scan" and frame index 4 give "scan_005.jpg". Nothing is
            // written when no cell is selected or the lookup returns null.
            PicItemControl item = GetSelectControl();
            if (item != null)
            {
                Image img = GetImgsAt(item.Index, item.CurIndex);
                string name = fileName + "_" + string.Format("{0:D3}.jpg", item.CurIndex + 1);
                img?.Save(name, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }




        /// <summary>
        /// 保存avi格式文件
        /// </summary>
        public void SaveSelectAvi(string FileName)
        {
            // Writes one MPEG-4 AVI per selected series through AForge's FFmpeg writer, numbered
            // by position in the selection, so the second selected series goes to the base name
            // plus "_002.avi". Frame size comes from frame 0 and the rate from Fps. Each series
            // has its own try block, so an exception ends only that series and the loop goes on to
            // the next.
            for (int j = 0; j < SelectedIndex.Count; j++)
            {
                try
                {
                    int index = SelectedIndex[j];

                    string fileName = string.Format("{0}_{1:D3}.avi", FileName, j + 1);
                    AForge.Video.FFMPEG.VideoFileWriter writer = new AForge.Video.FFMPEG.VideoFileWriter();
                    Bitmap bmp = GetImgsAt(index, 0) as Bitmap;
                    AForge.Video.FFMPEG.VideoCodec code = AForge.Video.FFMPEG.VideoCodec.MPEG4;

                    writer.Open(fileName, bmp.Width, bmp.Height, Fps, code);
                    // The frame count is evaluated on each pass. Frames come through GetImgsAt, so
                    // a series above the threshold is read frame by frame without being cached.
                    for (int i = 0; i < GetPicCoutAt(index); i++)
                    {
                        writer.WriteVideoFrame(GetImgsAt(index, i) as Bitmap);
                    }
                    writer.Close();
                }
                catch (Exception e)
                {

                    System.Diagnostics.Debug.Assert(false, e.Message);
                }
            }
        }

        /// <summary>
        /// 保存全部图像
        /// </summary>
        public void SaveSelectAviWithProcessBar(string FileName)
        {

            // Unlike SaveImages, this calls the dialog's Save method and makes no ShowDialog call.
            ProcessBarDlg dlg = new ProcessBarDlg(this, FileName);//保存所有的
            dlg.Save();

        }


        /// <summary>
        /// 发送至PACS
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="AECalled"></param>
        public void SendCStore(string host, int port, string AECalled)
        {
            // Queues one C-STORE request per selected series, then sends them to host and port
            // with FileConfig.Instance.AE as the calling AE title and AECalled as the called one;
            // Send's false argument is fo-dicom's TLS flag. A series whose request throws while
            // being built is left out of the queue. A failed send is reported with the exception
            // message.
            Dicom.Network.DicomClient client = new Dicom.Network.DicomClient();
            if (SelectedIndex.Count == 0)
            {
                MessageBox.Show("未选择序列！");
                return;
            }

            for (int i = 0; i < SelectedIndex.Count; i++)
            {
                try
                {
                    client.AddRequest(new Dicom.Network.DicomCStoreRequest(_list[SelectedIndex[i]].DicomFile));
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Assert(false, e.Message);
                }

            }

            try
            {
                client.Send(host, port, false, FileConfig.Instance.AE, AECalled);
                MessageBox.Show(string.Format("成功发送{0}个序列", SelectedIndex.Count));
            }
            catch (Exception e)
            {
                MessageBox.Show("发送失败！ " + e.Message);
            }

        }

        public void SendCstore()
        {
            // Shows the same empty-selection message as SendCStore, then copies the selected
            // series into a new DicomList.
            if (SelectedIndex.Count == 0)
            {
                MessageBox.Show("未选择序列！");
                return;
            }
            DicomList selected = new DicomList();
            for (int i = 0; i < SelectedIndex.Count; i++)
            {
                selected.Add(_list[SelectedIndex[i]]);
            }


        }

        private void PicTable_Click(object sender, EventArgs e)
        {

        }

        public void OpenSingleDicom()
        {
            // Opens the selected series in a SingleDicomForm and pauses playback first. Below the
            // threshold the cached frame list is passed and the form is shown without blocking. At
            // or above it the DicomList item is passed instead and the form is modal. When the
            // frame list comes back null, no form is opened.
            PicItemControl item = GetSelectControl();
            if (item == null)
                return;
            int cout = GetPicCoutAt(item.Index);
            if (item != null)
            {

                if (cout < StaticConfig.threshold)//小于阈值则自己读取
                {
                    List<Image> imgs = GetImgsAt(item.Index);
                    if (imgs != null)
                    {
                        Pause();
                        SingleDicomForm frm = new SingleDicomForm(imgs, null);
                        frm.Show();
                    }
                }
                else
                {
                    Pause();
                    SingleDicomForm frm = new SingleDicomForm(null, List[item.Index]);
                    frm.ShowDialog();
                }
            }
        }

        private void PicTable_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void PicTable_Paint(object sender, PaintEventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the references to both image caches before the base control disposes its
            // children.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            _imgs = null;
            _coverImgs = null;

            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

            // 
            // PicTable
            // 
            this.Size = new System.Drawing.Size(600, 500);
            this.Click += new System.EventHandler(this.PicTable_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PicTable_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PicTable_MouseClick);
            this.ResumeLayout(false);

        }



        #endregion
    }
}
