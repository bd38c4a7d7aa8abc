/*
 * A grid cell that shows one series of a PicTable: its current frame, a "frame/total" label and a
 * checkbox that mirrors whether the series index is in the table's SelectedIndex. The shown frame
 * is held in _curIndex; every navigation and playback method changes it and then calls UpdateData,
 * which fetches the image from the table by (_index, _curIndex). Playback runs on a WinForms timer
 * whose Tick steps forward with wrap-around, backward with wrap-around, or forward once, according
 * to _isReverse and _isPartPlay. A click unselects every cell in the table, highlights this one
 * and forwards the event to the table; the context menu queues a copy of the current frame for
 * printing.
 */
using Dicom;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// PicTable中的一个序列格子：显示当前帧和"帧号/总帧数"，勾选框对应PicTable.SelectedIndex，
    /// 自带定时器播放本序列
    /// </summary>
    public class PicItemControl : UserControl
    {
        /// <summary>
        /// 待打印的图像，ImagePrintForm打开和激活时读取，关闭时清空
        /// </summary>
        public static List<Image> PrintArray = new List<Image>();

        private PicTable _table;
        /// <summary>
        /// Position of this cell's series in _table.List; it may point past the end, and then
        /// HasSeries is false and the cell shows nothing.
        /// </summary>
        private int _index = 0;
        /// <summary>
        /// Zero-based frame shown; GoTo clamps it to 0..count-1 and the timer ticks wrap it within
        /// that range.
        /// </summary>
        private int _curIndex = 0;
        private bool _isSelected = false;
        /// <summary>
        /// 上一次播放的方向，ContinuePlay按此方向继续
        /// </summary>
        private bool _isReverse = false;
        /// <summary>
        /// 部分播放：播放到最后一帧即停止
        /// </summary>
        private bool _isPartPlay = false;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label lblNum;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 打印ToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        public PicItemControl(int index, PicTable table)
        {
            InitializeComponent();
            _index = index;
            _table = table;
            // 放在PicTable的单元格中，充满整个单元格
            Dock = DockStyle.Fill;
            InitData();
        }

        /// <summary>
        /// 序列序号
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

        /// <summary>
        /// 当前帧序号，从0开始
        /// </summary>
        public int CurIndex
        {
            get
            {
                return _curIndex;
            }
        }

        /// <summary>
        /// 是否为当前选中（焦点）的格子，选中时边框高亮
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // The red or black back colour shows only through the 2-pixel padding, so it
                // appears as a frame around the image.
                BackColor = _isSelected ? Color.Red : Color.Black;
            }
        }

        /// <summary>
        /// 格子是否对应一个序列，超出序列列表的格子什么也不显示
        /// </summary>
        private bool HasSeries
        {
            get
            {
                // Guards every lookup into the table; a negative index and one equal to List.Count
                // both count as no series.
                return _index >= 0 && _index < _table.List.Count;
            }
        }

        private int GetCount()
        {
            if (!HasSeries)
                return 0;
            return _table.GetPicCoutAt(_index);
        }

        /// <summary>
        /// 设置提示信息：每个标签一行"名称: 值"
        /// </summary>
        /// <param name="keys">标签，形如"(0010,0010)"</param>
        public void Tipadd(List<string> keys)
        {
            string tip = "";
            if (keys != null && keys.Count > 0 && HasSeries)
            {
                try
                {
                    DicomDataset dataset = _table.List[_index].DicomFile.Dataset;
                    // Keys are handled in the order given, so the tooltip lines follow that order;
                    // a key that matches no element adds no line.
                    foreach (string key in keys)
                    {
                        foreach (DicomItem item in dataset)
                        {
                            DicomElement element = item as DicomElement;
                            if (element != null && item.Tag.ToString() == key)
                            {
                                // Each matching element adds one line, with its values joined by a
                                // backslash.
                                tip += string.Format("{0}: {1}\r\n", item.Tag.DictionaryEntry.Name, string.Join("\\", element.Get<string[]>(-1)));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // 文件读取失败时不显示提示
                }
            }
            // TrimEnd drops the trailing line break; with no keys, no series or a read failure the
            // tooltip is set to the empty text.
            toolTip1.SetToolTip(pictureBox1, tip.TrimEnd());
        }

        /// <summary>
        /// 勾选或取消勾选，同时修改PicTable.SelectedIndex
        /// </summary>
        public void Check(bool check)
        {
            // A cell without a series is never checked, so this path never adds an index that is
            // outside the list.
            if (!HasSeries)
                check = false;
            checkBox1.Checked = check;
            SetSelectedIndex(check);
        }

        private void SetSelectedIndex(bool check)
        {
            if (check)
            {
                // The Contains test keeps each index at most once, since both Check and the
                // CheckedChanged handler can reach this method for the same change.
                if (!_table.SelectedIndex.Contains(_index))
                {
                    _table.SelectedIndex.Add(_index);
                }
            }
            else
            {
                _table.SelectedIndex.Remove(_index);
            }
        }

        /// <summary>
        /// 新的序列，从第一帧开始显示
        /// </summary>
        public void InitData()
        {
            // Restarts at frame 0 because the new series may have fewer frames than the old
            // position.
            _curIndex = 0;
            UpdateData();
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        public void UpdateData()
        {
            int count = GetCount();
            // The count is 0 when the cell has no series or its series has no frames; the image
            // and label are then cleared.
            if (count > 0)
            {
                pictureBox1.Image = _table.GetImgsAt(_index, _curIndex);
                // For example, _curIndex 4 of 12 frames shows "5/12".
                lblNum.Text = string.Format("{0}/{1}", _curIndex + 1, count);
            }
            else
            {
                pictureBox1.Image = null;
                lblNum.Text = "";
            }
            checkBox1.Visible = HasSeries;
            // Re-syncs the checkbox with the table's SelectedIndex, for example after the cell
            // gets another series; a change here raises CheckedChanged, which writes the same
            // state back.
            checkBox1.Checked = HasSeries && _table.SelectedIndex.Contains(_index);
        }

        public void onNormalClick(EventArgs e)
        {
            // Clearing every cell first leaves only this one highlighted, and a cell without a
            // series ends up unselected.
            _table.UnSelectAll();
            IsSelected = HasSeries;
            _table.TriggerClick(e);
        }

        private void SetFps(int fps)
        {
            // Zero or negative fps is treated as 1 fps. For example, 25 fps gives 40 ms; above
            // 1000 fps the integer division gives 0, which Math.Max raises to 1 ms.
            if (fps <= 0)
                fps = 1;
            timer1.Interval = Math.Max(1, 1000 / fps);
        }

        /// <summary>
        /// 从第一帧开始循环播放
        /// </summary>
        public void Play(int fps)
        {
            timer1.Stop();
            _isReverse = false;
            _isPartPlay = false;
            // Frame 0 is shown at once, so the first tick moves on to frame 1.
            _curIndex = 0;
            UpdateData();
            SetFps(fps);
            timer1.Start();
        }

        /// <summary>
        /// 从最后一帧开始倒序循环播放
        /// </summary>
        public void RevPlay(int fps)
        {
            timer1.Stop();
            _isReverse = true;
            _isPartPlay = false;
            // Starts at the last frame, for example index 11 of 12 frames, or at 0 when there are
            // none.
            _curIndex = Math.Max(0, GetCount() - 1);
            UpdateData();
            SetFps(fps);
            timer1.Start();
        }

        /// <summary>
        /// 从当前帧按上一次的方向继续播放
        /// </summary>
        public void ContinuePlay(int fps)
        {
            // Keeps _curIndex, _isReverse and _isPartPlay as the last Play, RevPlay or PartPlay
            // left them.
            SetFps(fps);
            timer1.Start();
        }

        /// <summary>
        /// 从当前帧播放到最后一帧，播放一遍后停止
        /// </summary>
        public void PartPlay(int fps)
        {
            timer1.Stop();
            _isReverse = false;
            // Starts from the current frame; if that is already the last frame, the first tick
            // stops the timer without moving.
            _isPartPlay = true;
            SetFps(fps);
            timer1.Start();
        }

        public void Pause()
        {
            timer1.Stop();
        }

        public void Stop()
        {
            timer1.Stop();
            // Unlike Pause, Stop also returns the cell to frame 0.
            _curIndex = 0;
            UpdateData();
        }

        public void First()
        {
            GoTo(0);
        }

        public void Pre()
        {
            GoTo(_curIndex - 1);
        }

        public void Next()
        {
            GoTo(_curIndex + 1);
        }

        public void Last()
        {
            // With no frames this asks for -1, which GoTo clamps to 0.
            GoTo(GetCount() - 1);
        }

        /// <summary>
        /// 跳转到指定帧（从0开始），超出范围时取第一帧或最后一帧
        /// </summary>
        public void GoTo(int frame)
        {
            int count = GetCount();
            // The upper clamp runs before the lower one, so with count 0 the frame becomes -1 and
            // then 0. With count 10, 15 becomes 9 and -2 becomes 0.
            if (frame > count - 1)
                frame = count - 1;
            if (frame < 0)
                frame = 0;
            _curIndex = frame;
            UpdateData();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            int count = GetCount();
            // Stops the timer when the cell has no series or no frames.
            if (count == 0)
            {
                timer1.Stop();
                return;
            }
            if (_isReverse)
            {
                // Reverse play wraps from frame 0 to the last frame.
                _curIndex = _curIndex - 1 < 0 ? count - 1 : _curIndex - 1;
            }
            else if (_isPartPlay)
            {
                // For example, with 5 frames at index 3 the tick moves to 4 and stops the timer in
                // the same tick.
                if (_curIndex < count - 1)
                {
                    _curIndex++;
                }
                // 到最后一帧停止
                if (_curIndex >= count - 1)
                {
                    timer1.Stop();
                }
            }
            else
            {
                // Forward play wraps from the last frame back to 0.
                _curIndex = _curIndex + 1 > count - 1 ? 0 : _curIndex + 1;
            }
            UpdateData();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            onNormalClick(e);
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // The normal click runs first, so the selection is set before OpenSingleDicom is
            // called.
            onNormalClick(e);
            _table.OpenSingleDicom();
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            _table.TriggerMouseDown(e);
        }

        private void PicItemControl_Click(object sender, EventArgs e)
        {
            onNormalClick(e);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps SelectedIndex in step when the user toggles the checkbox.
            SetSelectedIndex(checkBox1.Checked);
        }

        private void 打印ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Image img = _table.GetImgsAt(_index, _curIndex);
            if (img == null)
                return;
            // The print list holds a new Bitmap copy, not the image the table returned.
            PrintArray.Add(new Bitmap(img));
            ImagePrintForm.printimagenumber++;
            // 打印窗口只开一个，已打开时图像在它激活时读入
            if (ImagePrintForm.printformopen == 0)
            {
                ImagePrintForm.printformopen = 1;
                ImagePrintForm frm = new ImagePrintForm();
                frm.Show();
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打印ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNum = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(2, 22);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(146, 126);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打印ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            // 
            // 打印ToolStripMenuItem
            // 
            this.打印ToolStripMenuItem.Name = "打印ToolStripMenuItem";
            this.打印ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.打印ToolStripMenuItem.Text = "打印";
            this.打印ToolStripMenuItem.Click += new System.EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.lblNum);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(146, 20);
            this.panel1.TabIndex = 1;
            // 
            // lblNum
            // 
            this.lblNum.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblNum.ForeColor = System.Drawing.Color.White;
            this.lblNum.Location = new System.Drawing.Point(66, 0);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(80, 20);
            this.lblNum.TabIndex = 1;
            this.lblNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBox1
            // 
            this.checkBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBox1.ForeColor = System.Drawing.Color.White;
            this.checkBox1.Location = new System.Drawing.Point(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(48, 20);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "选择";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PicItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Name = "PicItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(150, 150);
            this.Click += new System.EventHandler(this.PicItemControl_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
