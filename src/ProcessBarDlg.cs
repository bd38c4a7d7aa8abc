/*
 * Saves the selected series of a PicTable, either as JPEG frames on a BackgroundWorker or as video
 * on the calling thread, with this form showing progress. SavePics copies each selected series and
 * its frame count, sets the bar's Maximum to the frame total and starts the worker. DoWork saves
 * the frames and reports a running count, which ProgressChanged shows. The worker may finish
 * before or after the form is shown, so RunWorkerCompleted sets _isDone and Shown checks it, and
 * the form closes in either order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 保存进度窗口：保存勾选序列的全部图像或视频
    /// </summary>
    public class ProcessBarDlg : Form
    {
        private PicTable _table;
        private string _fileName;
        /// <summary>
        /// 后台保存已完成，窗口显示时即关闭
        /// </summary>
        private bool _isDone = false;
        /// <summary>
        /// 要保存的序列及其帧数
        /// </summary>
        private List<int> _indexs = new List<int>();
        /// <summary>
        /// Parallel to _indexs: entry j is the frame count of series _indexs[j]; SavePics fills
        /// both before the worker starts.
        /// </summary>
        private List<int> _couts = new List<int>();

        public ProcessBarDlg(PicTable table, string fileName)
        {
            InitializeComponent();
            _table = table;
            _fileName = fileName;
        }

        /// <summary>
        /// 后台保存每个勾选序列的全部图像，文件名为"{fileName}_{序列号:D3}_{帧号:D3}.jpg"，
        /// 序列号为在勾选中的次序，序列号和帧号都从1开始。保存完成后窗口自行关闭
        /// </summary>
        public void SavePics()
        {
            int total = 0;
            for (int j = 0; j < _table.SelectedIndex.Count; j++)
            {
                // With two selected series of 3 and 5 frames, total is 8, so the bar runs from 0
                // to 8 and DoWork writes 8 files.
                int cout = _table.GetPicCoutAt(_table.SelectedIndex[j]);
                _indexs.Add(_table.SelectedIndex[j]);
                _couts.Add(cout);
                total += cout;
            }
            progressBar1.Maximum = total;
            progressBar1.Value = 0;
            lblInfo.Text = "正在保存图像...";
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// 保存勾选序列的视频，保存期间显示本窗口
        /// </summary>
        public void Save()
        {
            progressBar1.Style = ProgressBarStyle.Marquee;
            lblInfo.Text = "正在保存视频...";
            Show();
            Refresh();
            // This call blocks the calling thread until the video is written, so Show and Refresh
            // above paint the form once beforehand to make the label visible meanwhile.
            _table.SaveSelectAvi(_fileName);
            Close();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            int n = 0;
            for (int j = 0; j < _indexs.Count; j++)
            {
                for (int i = 0; i < _couts[j]; i++)
                {
                    Image img = _table.GetImgsAt(_indexs[j], i);
                    if (img != null)
                    {
                        // j + 1 is the series' place in the selection, not its table index:
                        // fileName "exam", second selected series, first frame gives
                        // "exam_002_001.jpg".
                        string name = string.Format("{0}_{1:D3}_{2:D3}.jpg", _fileName, j + 1, i + 1);
                        img.Save(name, ImageFormat.Jpeg);
                    }
                    // A null frame is counted too, so the last report equals progressBar1.Maximum.
                    n++;
                    // ProgressPercentage carries a frame count, not a percent, which matches the
                    // Maximum being set to the frame total.
                    backgroundWorker1.ReportProgress(n);
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            lblInfo.Text = string.Format("正在保存图像...{0}/{1}", e.ProgressPercentage, progressBar1.Maximum);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _isDone = true;
            // 窗口还未显示时，由Shown关闭
            if (Visible)
            {
                Close();
            }
        }

        private void ProcessBarDlg_Shown(object sender, EventArgs e)
        {
            // This handles a worker that finished before the form appeared.
            if (_isDone)
            {
                Close();
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblInfo;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblInfo = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(65, 12);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "正在保存...";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ProcessBarDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 75);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessBarDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "保存";
            this.Shown += new System.EventHandler(this.ProcessBarDlg_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
