/*
 * Looks up a study's series by accession number, lays them out in a grid of PicTable cells and
 * forwards the playback, paging, save, send and tag buttons to that table. The form's own state is
 * the caller's report groups, the frames picked in this session and the tag list the cells
 * display. A pick goes into the first report group at once, but it is written to disk and to
 * ImageProcess.xml only when OK is clicked. Load reads FileConfig before anything else uses
 * FileConfig.Instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 影像浏览窗口，按检查号查询序列，在PicTable中播放、保存、发送，并选取报告图像
    /// </summary>
    public class MainFile : Form
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="videos">视频文件</param>
        /// <param name="groupNames">报告图像的分组名</param>
        /// <param name="groupImages">报告图像，第一组为冠脉造影</param>
        public MainFile(List<string> videos, List<string> groupNames, List<List<Image>> groupImages)
        {
            // picTable exists only after InitializeComponent, so the link to this form below has
            // to follow it.
            InitializeComponent();
            // null is read as an empty list.
            _videos = videos ?? new List<string>();
            _groupNames = groupNames ?? new List<string>();
            _groupImages = groupImages ?? new List<List<Image>>();
            picTable.mainfile = this;
        }

        private List<string> _videos;
        private List<string> _groupNames;
        /// <summary>
        /// When the caller passed a list, this is that same object, so frames added by
        /// btnPick_Click reach the caller through it.
        /// </summary>
        private List<List<Image>> _groupImages;
        /// <summary>
        /// 本窗口中选取的图像，确定时写入ImageProcess.xml
        /// </summary>
        private List<Image> _pickImages = new List<Image>();
        /// <summary>
        /// 提示中显示的标签，"(gggg,eeee)"
        /// </summary>
        private List<string> _tags = new List<string>();

        /// <summary>
        /// 获取报告图像的分组
        /// </summary>
        public List<List<Image>> GetImages()
        {
            // Returns the field itself, so the caller sees picks as soon as they are made.
            return _groupImages;
        }

        void MainFile_Load(object sender, EventArgs e)
        {
            // Must run first: the next line and btnSendPacs_Click read FileConfig.Instance, which
            // is null before this. The box accepts 1 to 100, so a configured Fps outside that
            // range throws when assigned.
            FileConfig.Load();
            // Setting the value raises ValueChanged, which hands the rate on to the table.
            nudFps.Value = FileConfig.Instance.Fps;

            // Hooked here rather than in InitializeComponent; each wheel notch pages the grid.
            MouseWheel += MainFile_MouseWheel;
        }

        void btnQuery_Click(object sender, EventArgs e)
        {
            // Selection and paging are reset before the new list is assigned, so indices from the
            // previous study are not carried over.
            picTable.UnSelectAll();
            picTable.Index = 0;
            picTable.SelectedIndex = new List<int>();
            picTable.List = new DbHelper().getDicomListByAccno(txtAccno.Text);
        }

        void btn1X1_Click(object sender, EventArgs e)
        {
            // Shared by all nine layout buttons; the as cast relies on the handler being wired
            // only to buttons.
            Button btn = sender as Button;
            string name = btn.Name;
            // Button names take the form "btn" + rows + "X" + columns: "btn2X3" gives 2 rows and
            // 3 columns. A name that doesn't parse is ignored.
            string symbol = name.Substring(3);
            string[] r = symbol.Split('X');
            if (r.Length > 1)
            {
                int row, column;
                if (Int32.TryParse(r[0], out row) && Int32.TryParse(r[1], out column))
                {
                    picTable.SetCells(row, column);
                }
            }
        }

        void nudFps_ValueChanged(object sender, EventArgs e)
        {
            // The box has no decimal places, so the cast is exact, and its 1 to 100 range bounds
            // the rate handed to the table.
            picTable.Fps = (int)nudFps.Value;
        }

        void btnPlay_Click(object sender, EventArgs e)
        {
            picTable.Play();
        }

        void btnRevPlay_Click(object sender, EventArgs e)
        {
            picTable.RevPlay();
        }

        void btnPartPlay_Click(object sender, EventArgs e)
        {
            picTable.PartPlay();
        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            picTable.ContinuePlay();
        }

        void btnPause_Click(object sender, EventArgs e)
        {
            picTable.Pause();
        }

        void btnStop_Click(object sender, EventArgs e)
        {
            picTable.Stop();
        }

        void btnFirst_Click(object sender, EventArgs e)
        {
            picTable.First();
        }

        void btnPre_Click(object sender, EventArgs e)
        {
            picTable.Pre();
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            picTable.Next();
        }

        void btnLast_Click(object sender, EventArgs e)
        {
            picTable.Last();
        }

        void btnGoTo_Click(object sender, EventArgs e)
        {
            // The box counts frames from 1, as the cells show them; the table counts from 0.
            picTable.GoTo((int)nudFrame.Value - 1);
        }

        /// <summary>
        /// With Index 6 and a 2X3 grid the call passes 6 and 6 + 6 - 1 = 11.
        /// </summary>
        void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Checks the cells of the current page only.
            picTable.CheckBoxSelect(picTable.Index, picTable.Index + picTable.RowCount * picTable.ColumnCount - 1);
        }

        void btnUnSelectAll_Click(object sender, EventArgs e)
        {
            // Clears the selection by replacing the index list rather than editing it.
            picTable.SelectedIndex = new List<int>();
        }

        void btnSaveCur_Click(object sender, EventArgs e)
        {
            // saveFileDialog1 is shared by the three save buttons, so the name chosen last time is
            // offered again; Cancel skips the save.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                picTable.SaveCurImage(saveFileDialog1.FileName);
            }
        }

        void btnSaveImages_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                picTable.SaveImages(saveFileDialog1.FileName);
            }
        }

        void btnSaveAvi_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                picTable.SaveSelectAviWithProcessBar(saveFileDialog1.FileName);
            }
        }

        void btnSendPacs_Click(object sender, EventArgs e)
        {
            picTable.SendCStore(FileConfig.Instance.PacsHost, FileConfig.Instance.PacsPort, FileConfig.Instance.PacsAE);
        }

        void btnSingle_Click(object sender, EventArgs e)
        {
            picTable.OpenSingleDicom();
        }

        void btnTag_Click(object sender, EventArgs e)
        {
            int index;
            // With a false result the handler returns before opening anything.
            if (!picTable.GetSelectIndex(out index))
                return;
            // The series' DicomFile opens its file on first access if it isn't open yet.
            DicomDataForm frm = new DicomDataForm(picTable.List[index].DicomFile);
            if (frm.ShowDialog() == DialogResult.OK && frm.DicomTag != null)
            {
                // Tags accumulate: each OK appends, so choosing the same tag twice lists it twice.
                _tags.Add(frm.DicomTag.ToString());
                picTable.Textt = _tags;
                // The cells read the tag list when they are refreshed.
                picTable.UpdateData();
            }
            // Disposed after either result, because a form shown with ShowDialog is not disposed
            // when it closes.
            frm.Dispose();
        }

        void btnPick_Click(object sender, EventArgs e)
        {
            // Null means no cell is selected, and nothing is picked.
            PicItemControl item = picTable.GetSelectControl();
            if (item == null)
                return;
            Image img = picTable.GetImagsCloneAt(item.Index, item.CurIndex);
            // The first group is the coronary one; it is made when the caller gave none.
            if (_groupImages.Count == 0)
            {
                _groupImages.Add(new List<Image>());
            }
            // The same Image object goes into the report group and into _pickImages, so the file
            // saved on OK is the image the caller holds.
            _groupImages[0].Add(img);
            _pickImages.Add(img);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            XmlDocument xd = new XmlDocument();
            // The path is relative, like Imagess, so it resolves against the working directory.
            if (File.Exists("ImageProcess.xml"))
            {
                xd.Load("ImageProcess.xml");
            }
            else
            {
                // A new document starts with empty DSAVideo and Coronary nodes so that
                // body/Coronary is found below; an existing file must already contain that node.
                xd.LoadXml("<body><DSAVideo/><Coronary/></body>");
            }
            XmlNode root = xd.SelectSingleNode("body/Coronary");
            // All picks saved in one click share a timestamp to the second, so this counter keeps
            // the names apart: two picks end in the timestamp followed by 0 and 1.
            int render = 0;
            foreach (Image img in _pickImages)
            {
                // Imagess makes the "Image" folder when it loads.
                string fileName = "Image\\" + "Coronary" + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + (render++) + ".jpg";
                // Image.Save throws when the Image folder does not exist in the working directory.
                img.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                XmlElement node = xd.CreateElement("Image");
                node.SetAttribute("ImageFile", fileName);
                root.AppendChild(node);
            }
            // _pickImages is not emptied here, so a second OK would save and list every pick again
            // under new names.
            xd.Save("ImageProcess.xml");
            // For a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller.
            DialogResult = DialogResult.OK;
        }

        void MainFile_MouseWheel(object sender, MouseEventArgs e)
        {
            // Like SingleDicomForm, a positive delta goes to the next page and a negative one to
            // the previous page; the table stays on its first and last page.
            int page = picTable.RowCount * picTable.ColumnCount;
            // With 25 series and a 2X3 grid (page 6), Index moves 0, 6, 12, 18, 24 and stops there
            // because 30 is not below 25; scrolling back from 24 gives 18, and from 3 gives 0.
            if (e.Delta > 0)
            {
                if (picTable.Index + page < picTable.List.Count)
                {
                    picTable.Index = picTable.Index + page;
                }
            }
            if (e.Delta < 0)
            {
                picTable.Index = Math.Max(0, picTable.Index - page);
            }
            // Runs on every notch, even when Index did not move.
            picTable.UpdateData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Docked to fill the client area below the top-docked toolbar panel.
        /// </summary>
        private PicTable picTable;
        private System.Windows.Forms.Label lblAccno;
        private System.Windows.Forms.TextBox txtAccno;
        private System.Windows.Forms.Button btnQuery;
        /// <summary>
        /// All nine layout buttons share btn1X1_Click, which reads the grid size from the button's
        /// Name, so a renamed button no longer changes the layout.
        /// </summary>
        private System.Windows.Forms.Button btn1X1;
        private System.Windows.Forms.Button btn1X2;
        private System.Windows.Forms.Button btn2X2;
        private System.Windows.Forms.Button btn2X3;
        private System.Windows.Forms.Button btn3X3;
        private System.Windows.Forms.Button btn3X4;
        private System.Windows.Forms.Button btn4X4;
        private System.Windows.Forms.Button btn4X5;
        private System.Windows.Forms.Button btn5X5;
        private System.Windows.Forms.Label lblFps;
        /// <summary>
        /// InitializeComponent sets the range 1 to 100 and a start value of 1; MainFile_Load
        /// replaces the value from the config.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudFps;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnRevPlay;
        private System.Windows.Forms.Button btnPartPlay;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnPre;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnLast;
        /// <summary>
        /// Its upper limit of 10000 is fixed in InitializeComponent, not taken from the series
        /// length.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudFrame;
        private System.Windows.Forms.Button btnGoTo;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnUnSelectAll;
        private System.Windows.Forms.Button btnSaveCur;
        private System.Windows.Forms.Button btnSaveImages;
        private System.Windows.Forms.Button btnSaveAvi;
        private System.Windows.Forms.Button btnSendPacs;
        private System.Windows.Forms.Button btnSingle;
        private System.Windows.Forms.Button btnTag;
        private System.Windows.Forms.Button btnPick;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAccno = new System.Windows.Forms.Label();
            this.txtAccno = new System.Windows.Forms.TextBox();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btn1X1 = new System.Windows.Forms.Button();
            this.btn1X2 = new System.Windows.Forms.Button();
            this.btn2X2 = new System.Windows.Forms.Button();
            this.btn2X3 = new System.Windows.Forms.Button();
            this.btn3X3 = new System.Windows.Forms.Button();
            this.btn3X4 = new System.Windows.Forms.Button();
            this.btn4X4 = new System.Windows.Forms.Button();
            this.btn4X5 = new System.Windows.Forms.Button();
            this.btn5X5 = new System.Windows.Forms.Button();
            this.lblFps = new System.Windows.Forms.Label();
            this.nudFps = new System.Windows.Forms.NumericUpDown();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnRevPlay = new System.Windows.Forms.Button();
            this.btnPartPlay = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnPre = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.nudFrame = new System.Windows.Forms.NumericUpDown();
            this.btnGoTo = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnUnSelectAll = new System.Windows.Forms.Button();
            this.btnSaveCur = new System.Windows.Forms.Button();
            this.btnSaveImages = new System.Windows.Forms.Button();
            this.btnSaveAvi = new System.Windows.Forms.Button();
            this.btnSendPacs = new System.Windows.Forms.Button();
            this.btnSingle = new System.Windows.Forms.Button();
            this.btnTag = new System.Windows.Forms.Button();
            this.btnPick = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.picTable = new PicTable();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAccno);
            this.panel1.Controls.Add(this.txtAccno);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Controls.Add(this.btn1X1);
            this.panel1.Controls.Add(this.btn1X2);
            this.panel1.Controls.Add(this.btn2X2);
            this.panel1.Controls.Add(this.btn2X3);
            this.panel1.Controls.Add(this.btn3X3);
            this.panel1.Controls.Add(this.btn3X4);
            this.panel1.Controls.Add(this.btn4X4);
            this.panel1.Controls.Add(this.btn4X5);
            this.panel1.Controls.Add(this.btn5X5);
            this.panel1.Controls.Add(this.lblFps);
            this.panel1.Controls.Add(this.nudFps);
            this.panel1.Controls.Add(this.btnPlay);
            this.panel1.Controls.Add(this.btnRevPlay);
            this.panel1.Controls.Add(this.btnPartPlay);
            this.panel1.Controls.Add(this.btnContinue);
            this.panel1.Controls.Add(this.btnPause);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnFirst);
            this.panel1.Controls.Add(this.btnPre);
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Controls.Add(this.btnLast);
            this.panel1.Controls.Add(this.nudFrame);
            this.panel1.Controls.Add(this.btnGoTo);
            this.panel1.Controls.Add(this.btnSelectAll);
            this.panel1.Controls.Add(this.btnUnSelectAll);
            this.panel1.Controls.Add(this.btnSaveCur);
            this.panel1.Controls.Add(this.btnSaveImages);
            this.panel1.Controls.Add(this.btnSaveAvi);
            this.panel1.Controls.Add(this.btnSendPacs);
            this.panel1.Controls.Add(this.btnSingle);
            this.panel1.Controls.Add(this.btnTag);
            this.panel1.Controls.Add(this.btnPick);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 99);
            this.panel1.TabIndex = 0;
            // 
            // lblAccno
            // 
            this.lblAccno.AutoSize = true;
            this.lblAccno.Location = new System.Drawing.Point(12, 17);
            this.lblAccno.Name = "lblAccno";
            this.lblAccno.Size = new System.Drawing.Size(41, 12);
            this.lblAccno.TabIndex = 0;
            this.lblAccno.Text = "检查号";
            // 
            // txtAccno
            // 
            this.txtAccno.Location = new System.Drawing.Point(59, 13);
            this.txtAccno.Name = "txtAccno";
            this.txtAccno.Size = new System.Drawing.Size(130, 21);
            this.txtAccno.TabIndex = 1;
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(195, 12);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(60, 23);
            this.btnQuery.TabIndex = 2;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btn1X1
            // 
            this.btn1X1.Location = new System.Drawing.Point(278, 12);
            this.btn1X1.Name = "btn1X1";
            this.btn1X1.Size = new System.Drawing.Size(35, 23);
            this.btn1X1.TabIndex = 3;
            this.btn1X1.Text = "1X1";
            this.btn1X1.UseVisualStyleBackColor = true;
            this.btn1X1.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn1X2
            // 
            this.btn1X2.Location = new System.Drawing.Point(317, 12);
            this.btn1X2.Name = "btn1X2";
            this.btn1X2.Size = new System.Drawing.Size(35, 23);
            this.btn1X2.TabIndex = 4;
            this.btn1X2.Text = "1X2";
            this.btn1X2.UseVisualStyleBackColor = true;
            this.btn1X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn2X2
            // 
            this.btn2X2.Location = new System.Drawing.Point(358, 12);
            this.btn2X2.Name = "btn2X2";
            this.btn2X2.Size = new System.Drawing.Size(35, 23);
            this.btn2X2.TabIndex = 5;
            this.btn2X2.Text = "2X2";
            this.btn2X2.UseVisualStyleBackColor = true;
            this.btn2X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn2X3
            // 
            this.btn2X3.Location = new System.Drawing.Point(398, 12);
            this.btn2X3.Name = "btn2X3";
            this.btn2X3.Size = new System.Drawing.Size(35, 23);
            this.btn2X3.TabIndex = 6;
            this.btn2X3.Text = "2X3";
            this.btn2X3.UseVisualStyleBackColor = true;
            this.btn2X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X3
            // 
            this.btn3X3.Location = new System.Drawing.Point(439, 12);
            this.btn3X3.Name = "btn3X3";
            this.btn3X3.Size = new System.Drawing.Size(35, 23);
            this.btn3X3.TabIndex = 7;
            this.btn3X3.Text = "3X3";
            this.btn3X3.UseVisualStyleBackColor = true;
            this.btn3X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X4
            // 
            this.btn3X4.Location = new System.Drawing.Point(480, 12);
            this.btn3X4.Name = "btn3X4";
            this.btn3X4.Size = new System.Drawing.Size(35, 23);
            this.btn3X4.TabIndex = 8;
            this.btn3X4.Text = "3X4";
            this.btn3X4.UseVisualStyleBackColor = true;
            this.btn3X4.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn4X4
            // 
            this.btn4X4.Location = new System.Drawing.Point(521, 12);
            this.btn4X4.Name = "btn4X4";
            this.btn4X4.Size = new System.Drawing.Size(35, 23);
            this.btn4X4.TabIndex = 9;
            this.btn4X4.Text = "4X4";
            this.btn4X4.UseVisualStyleBackColor = true;
            this.btn4X4.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn4X5
            // 
            this.btn4X5.Location = new System.Drawing.Point(561, 12);
            this.btn4X5.Name = "btn4X5";
            this.btn4X5.Size = new System.Drawing.Size(35, 23);
            this.btn4X5.TabIndex = 10;
            this.btn4X5.Text = "4X5";
            this.btn4X5.UseVisualStyleBackColor = true;
            this.btn4X5.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn5X5
            // 
            this.btn5X5.Location = new System.Drawing.Point(603, 12);
            this.btn5X5.Name = "btn5X5";
            this.btn5X5.Size = new System.Drawing.Size(35, 23);
            this.btn5X5.TabIndex = 11;
            this.btn5X5.Text = "5X5";
            this.btn5X5.UseVisualStyleBackColor = true;
            this.btn5X5.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // lblFps
            // 
            this.lblFps.AutoSize = true;
            this.lblFps.Location = new System.Drawing.Point(660, 17);
            this.lblFps.Name = "lblFps";
            this.lblFps.Size = new System.Drawing.Size(29, 12);
            this.lblFps.TabIndex = 12;
            this.lblFps.Text = "帧率";
            // 
            // nudFps
            // 
            this.nudFps.Location = new System.Drawing.Point(695, 13);
            this.nudFps.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudFps.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFps.Name = "nudFps";
            this.nudFps.Size = new System.Drawing.Size(50, 21);
            this.nudFps.TabIndex = 13;
            this.nudFps.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFps.ValueChanged += new System.EventHandler(this.nudFps_ValueChanged);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(12, 41);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(60, 23);
            this.btnPlay.TabIndex = 14;
            this.btnPlay.Text = "播放";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnRevPlay
            // 
            this.btnRevPlay.Location = new System.Drawing.Point(78, 41);
            this.btnRevPlay.Name = "btnRevPlay";
            this.btnRevPlay.Size = new System.Drawing.Size(60, 23);
            this.btnRevPlay.TabIndex = 15;
            this.btnRevPlay.Text = "倒放";
            this.btnRevPlay.UseVisualStyleBackColor = true;
            this.btnRevPlay.Click += new System.EventHandler(this.btnRevPlay_Click);
            // 
            // btnPartPlay
            // 
            this.btnPartPlay.Location = new System.Drawing.Point(144, 41);
            this.btnPartPlay.Name = "btnPartPlay";
            this.btnPartPlay.Size = new System.Drawing.Size(70, 23);
            this.btnPartPlay.TabIndex = 16;
            this.btnPartPlay.Text = "部分播放";
            this.btnPartPlay.UseVisualStyleBackColor = true;
            this.btnPartPlay.Click += new System.EventHandler(this.btnPartPlay_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(220, 41);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(60, 23);
            this.btnContinue.TabIndex = 17;
            this.btnContinue.Text = "继续";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnPause
            // 
            this.btnPause.Location = new System.Drawing.Point(286, 41);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(60, 23);
            this.btnPause.TabIndex = 18;
            this.btnPause.Text = "暂停";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(352, 41);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(60, 23);
            this.btnStop.TabIndex = 19;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Location = new System.Drawing.Point(430, 41);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(60, 23);
            this.btnFirst.TabIndex = 20;
            this.btnFirst.Text = "首帧";
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPre
            // 
            this.btnPre.Location = new System.Drawing.Point(496, 41);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(60, 23);
            this.btnPre.TabIndex = 21;
            this.btnPre.Text = "上一帧";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(562, 41);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(60, 23);
            this.btnNext.TabIndex = 22;
            this.btnNext.Text = "下一帧";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Location = new System.Drawing.Point(628, 41);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(60, 23);
            this.btnLast.TabIndex = 23;
            this.btnLast.Text = "末帧";
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // nudFrame
            // 
            this.nudFrame.Location = new System.Drawing.Point(706, 42);
            this.nudFrame.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudFrame.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFrame.Name = "nudFrame";
            this.nudFrame.Size = new System.Drawing.Size(60, 21);
            this.nudFrame.TabIndex = 24;
            this.nudFrame.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnGoTo
            // 
            this.btnGoTo.Location = new System.Drawing.Point(772, 41);
            this.btnGoTo.Name = "btnGoTo";
            this.btnGoTo.Size = new System.Drawing.Size(60, 23);
            this.btnGoTo.TabIndex = 25;
            this.btnGoTo.Text = "跳转";
            this.btnGoTo.UseVisualStyleBackColor = true;
            this.btnGoTo.Click += new System.EventHandler(this.btnGoTo_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 70);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(60, 23);
            this.btnSelectAll.TabIndex = 26;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnUnSelectAll
            // 
            this.btnUnSelectAll.Location = new System.Drawing.Point(78, 70);
            this.btnUnSelectAll.Name = "btnUnSelectAll";
            this.btnUnSelectAll.Size = new System.Drawing.Size(70, 23);
            this.btnUnSelectAll.TabIndex = 27;
            this.btnUnSelectAll.Text = "全部取消";
            this.btnUnSelectAll.UseVisualStyleBackColor = true;
            this.btnUnSelectAll.Click += new System.EventHandler(this.btnUnSelectAll_Click);
            // 
            // btnSaveCur
            // 
            this.btnSaveCur.Location = new System.Drawing.Point(166, 70);
            this.btnSaveCur.Name = "btnSaveCur";
            this.btnSaveCur.Size = new System.Drawing.Size(80, 23);
            this.btnSaveCur.TabIndex = 28;
            this.btnSaveCur.Text = "保存当前帧";
            this.btnSaveCur.UseVisualStyleBackColor = true;
            this.btnSaveCur.Click += new System.EventHandler(this.btnSaveCur_Click);
            // 
            // btnSaveImages
            // 
            this.btnSaveImages.Location = new System.Drawing.Point(252, 70);
            this.btnSaveImages.Name = "btnSaveImages";
            this.btnSaveImages.Size = new System.Drawing.Size(70, 23);
            this.btnSaveImages.TabIndex = 29;
            this.btnSaveImages.Text = "保存图像";
            this.btnSaveImages.UseVisualStyleBackColor = true;
            this.btnSaveImages.Click += new System.EventHandler(this.btnSaveImages_Click);
            // 
            // btnSaveAvi
            // 
            this.btnSaveAvi.Location = new System.Drawing.Point(328, 70);
            this.btnSaveAvi.Name = "btnSaveAvi";
            this.btnSaveAvi.Size = new System.Drawing.Size(70, 23);
            this.btnSaveAvi.TabIndex = 30;
            this.btnSaveAvi.Text = "保存视频";
            this.btnSaveAvi.UseVisualStyleBackColor = true;
            this.btnSaveAvi.Click += new System.EventHandler(this.btnSaveAvi_Click);
            // 
            // btnSendPacs
            // 
            this.btnSendPacs.Location = new System.Drawing.Point(416, 70);
            this.btnSendPacs.Name = "btnSendPacs";
            this.btnSendPacs.Size = new System.Drawing.Size(70, 23);
            this.btnSendPacs.TabIndex = 31;
            this.btnSendPacs.Text = "发送PACS";
            this.btnSendPacs.UseVisualStyleBackColor = true;
            this.btnSendPacs.Click += new System.EventHandler(this.btnSendPacs_Click);
            // 
            // btnSingle
            // 
            this.btnSingle.Location = new System.Drawing.Point(492, 70);
            this.btnSingle.Name = "btnSingle";
            this.btnSingle.Size = new System.Drawing.Size(60, 23);
            this.btnSingle.TabIndex = 32;
            this.btnSingle.Text = "单序列";
            this.btnSingle.UseVisualStyleBackColor = true;
            this.btnSingle.Click += new System.EventHandler(this.btnSingle_Click);
            // 
            // btnTag
            // 
            this.btnTag.Location = new System.Drawing.Point(558, 70);
            this.btnTag.Name = "btnTag";
            this.btnTag.Size = new System.Drawing.Size(60, 23);
            this.btnTag.TabIndex = 33;
            this.btnTag.Text = "标签";
            this.btnTag.UseVisualStyleBackColor = true;
            this.btnTag.Click += new System.EventHandler(this.btnTag_Click);
            // 
            // btnPick
            // 
            this.btnPick.Location = new System.Drawing.Point(636, 70);
            this.btnPick.Name = "btnPick";
            this.btnPick.Size = new System.Drawing.Size(60, 23);
            this.btnPick.TabIndex = 34;
            this.btnPick.Text = "选取";
            this.btnPick.UseVisualStyleBackColor = true;
            this.btnPick.Click += new System.EventHandler(this.btnPick_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(702, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // picTable
            // 
            this.picTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTable.Location = new System.Drawing.Point(0, 99);
            this.picTable.Name = "picTable";
            this.picTable.Size = new System.Drawing.Size(984, 462);
            this.picTable.TabIndex = 1;
            // 
            // MainFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.picTable);
            this.Controls.Add(this.panel1);
            this.Name = "MainFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "影像浏览";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainFile_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
