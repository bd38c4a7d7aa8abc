/*
 * Shows a set of images in a maximized window, with a cell grid filling the space, a strip docked
 * on the right and a toolbar on top. The constructor keeps the images and list item. The Load
 * handler gives the same list and item to both controls, sets a one-by-one grid and sizes the
 * track bar to the image count. Toolbar buttons reshape the grid, select or unselect all cells and
 * save the selection. Clicking the strip, releasing the track bar or turning the mouse wheel
 * repositions the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 整体视窗窗口，实现了PictureBoxTable和PictureBoxList的集成
    /// </summary>
    public class SingleDicomForm : Form
    {
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="imgs"></param>
		/// <param name="item"></param>
        public SingleDicomForm(List<Image> imgs, DicomListItem item)
        {
            InitializeComponent();
            // Kept here and applied in SingleDicomForm_Load, after InitializeComponent has set the
            // controls' designer defaults.
            _imgs = imgs;
            _item = item;
        }

        private List<Image> _imgs;
        private DicomListItem _item;
        void SingleDicomForm_Load(object sender, EventArgs e)
        {
            FileConfig.Load();

            // Both controls get the same list instance, so an index from the strip applies
            // directly to the grid.
            pictureBoxTable1.Imgs = _imgs;
            pictureBoxList1.Imgs = _imgs;

            pictureBoxTable1.Item = _item;
            pictureBoxList1.Item = _item;
            pictureBoxTable1.SetCells(1, 1);

            MouseWheel += SingleDicomForm_MouseWheel;


            // Minimum is 1, so values run from 1 to the image count and are shifted down by one in
            // trackBar1_MouseUp.
            trackBar1.Maximum = pictureBoxTable1.GetImageCount();


        }

        void pictureBoxList1_Click(object sender, EventArgs e)
        {

            int idx = pictureBoxList1.GetSelectIndex();
            // -1 means nothing is selected in the strip, and the grid is left as it is.
            if (-1 == idx)
                return;

            pictureBoxTable1.Index = idx;
            pictureBoxTable1.UpdateItems();
        }

        void btnSelectAll_Click(object sender, EventArgs e)
        {

            pictureBoxTable1.SelectAll();
        }

        void btnUnSelectAll_Click(object sender, EventArgs e)
        {

            pictureBoxTable1.UnSelectAll();
        }

        void btn1X1_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            string name = btn.Name;
            // The layout buttons share this handler and carry the grid shape in their names.
            // btn2X3 becomes "2X3" after the first three characters are dropped, splits into "2"
            // and "3", and calls SetCells(2, 3).
            string symbol = name.Substring(3);
            string[] r = symbol.Split('X');
            if (r.Length > 1)
            {
                int row, column;
                if (Int32.TryParse(r[0], out row) && Int32.TryParse(r[1], out column))
                {
                    pictureBoxTable1.SetCells(row, column);
                }
            }
        }

        void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem item = sender as ToolStripDropDownItem;
            string name = item.Name;
            // Menu entries carry the shape as their whole name, for example "3X4" for SetCells(3,
            // 4). The designer's entry named ToolStripMenuItem has no 'X', so it changes nothing.
            string[] symbol = name.Split('X');
            if (symbol.Length > 1)
            {
                int row, column;
                if (Int32.TryParse(symbol[0], out row) && Int32.TryParse(symbol[1], out column))
                {
                    pictureBoxTable1.SetCells(row, column);

                    // Reuses the strip's click handler to put the grid back at the strip's
                    // selected position after the reshape.
                    pictureBoxList1_Click(sender, e);
                }
            }
        }

        void ToolStripMenuItemConfig_Click(object sender, EventArgs e)
        {
        }

        void btnSizeConf_MouseClick(object sender, MouseEventArgs e)
        {
            FileConfig.Load();
            List<Size> size = new List<Size>();
            cmsSizeConfig.Items.Clear();
            foreach (Size item in size)
            {
                ToolStripMenuItem menu = new ToolStripMenuItem();
                // Name and text use Height X Width, the form ToolStripMenuItem_Click parses, so
                // Height becomes the row count.
                menu.Name = string.Format("{0}X{1}", item.Height, item.Width);
                menu.Size = new Size(152, 22);
                menu.Text = string.Format("{0}X{1}", item.Height, item.Width);
                menu.Click += ToolStripMenuItem_Click;
                cmsSizeConfig.Items.Add(menu);
            }
            ToolStripMenuItem menu2 = new ToolStripMenuItem();
            menu2.Name = "sizeConfig";
            menu2.Size = new Size(152, 22);
            menu2.Text = "设置";
            menu2.Click += ToolStripMenuItemConfig_Click;
            cmsSizeConfig.Items.Add(menu2);

            cmsSizeConfig.Show(btnSizeConf, e.X, e.Y);
        }

        void btnSaveAll_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The confirmation appears only after SaveImages returns, and never when the
                // dialog is cancelled.
                pictureBoxTable1.SaveImages(saveFileDialog1.FileName);
                MessageBox.Show("保存成功！");
            }

        }

        void SingleDicomForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel forward calls PageDown and backward calls PageUp; a zero delta does nothing.
            if (e.Delta > 0)
            {
                pictureBoxTable1.PageDown();
            }
            if (e.Delta < 0)
            {
                pictureBoxTable1.PageUp();
            }
        }

        void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Dragging only updates the tooltip; the grid and strip move on mouse up.
            toolTip1.SetToolTip(trackBar1, trackBar1.Value.ToString());
        }

        void trackBar1_MouseUp(object sender, MouseEventArgs e)
        {
            // For example, value 1 becomes index 0, the first image. Both controls get the index
            // before each refreshes.
            pictureBoxTable1.Index = trackBar1.Value - 1;
            pictureBoxList1.Index = trackBar1.Value - 1;
            pictureBoxTable1.UpdateItems();
            pictureBoxList1.UpdateTable();
            pictureBoxTable1.Focus();
        }

        void btnSizeConf_Click(object sender, EventArgs e)
        {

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
        private PictureBoxList pictureBoxList1;
        private PictureBoxTable pictureBoxTable1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnUnSelectAll;
        private System.Windows.Forms.Button btnSaveAll;
        private System.Windows.Forms.Button btn1X1;
        private System.Windows.Forms.Button btn1X2;
        private System.Windows.Forms.Button btn2X2;
        private System.Windows.Forms.Button btn2X3;
        private System.Windows.Forms.Button btn3X3;
        private System.Windows.Forms.Button btn3X4;
        private System.Windows.Forms.Button btn4X4;
        private System.Windows.Forms.Button btn4X5;
        private System.Windows.Forms.Button btn5X5;
        private System.Windows.Forms.ContextMenuStrip cmsSizeConfig;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.Button btnSizeConf;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.ToolTip toolTip1;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleDicomForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSizeConf = new System.Windows.Forms.Button();
            this.btn1X1 = new System.Windows.Forms.Button();
            this.btn1X2 = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.btn2X2 = new System.Windows.Forms.Button();
            this.btn2X3 = new System.Windows.Forms.Button();
            this.btn3X3 = new System.Windows.Forms.Button();
            this.btn3X4 = new System.Windows.Forms.Button();
            this.btn4X4 = new System.Windows.Forms.Button();
            this.btn4X5 = new System.Windows.Forms.Button();
            this.btn5X5 = new System.Windows.Forms.Button();
            this.btnSaveAll = new System.Windows.Forms.Button();
            this.btnUnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.cmsSizeConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxTable1 = new PictureBoxTable();
            this.pictureBoxList1 = new PictureBoxList();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.cmsSizeConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSizeConf);
            this.panel1.Controls.Add(this.btn1X1);
            this.panel1.Controls.Add(this.btn1X2);
            this.panel1.Controls.Add(this.trackBar1);
            this.panel1.Controls.Add(this.btn2X2);
            this.panel1.Controls.Add(this.btn2X3);
            this.panel1.Controls.Add(this.btn3X3);
            this.panel1.Controls.Add(this.btn3X4);
            this.panel1.Controls.Add(this.btn4X4);
            this.panel1.Controls.Add(this.btn4X5);
            this.panel1.Controls.Add(this.btn5X5);
            this.panel1.Controls.Add(this.btnSaveAll);
            this.panel1.Controls.Add(this.btnUnSelectAll);
            this.panel1.Controls.Add(this.btnSelectAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(883, 61);
            this.panel1.TabIndex = 0;
            // 
            // btnSizeConf
            // 
            this.btnSizeConf.Location = new System.Drawing.Point(644, 12);
            this.btnSizeConf.Name = "btnSizeConf";
            this.btnSizeConf.Size = new System.Drawing.Size(35, 23);
            this.btnSizeConf.TabIndex = 18;
            this.btnSizeConf.Text = "?X?";
            this.btnSizeConf.UseVisualStyleBackColor = true;
            this.btnSizeConf.Click += new System.EventHandler(this.btnSizeConf_Click);
            this.btnSizeConf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSizeConf_MouseClick);
            // 
            // btn1X1
            // 
            this.btn1X1.Location = new System.Drawing.Point(278, 12);
            this.btn1X1.Name = "btn1X1";
            this.btn1X1.Size = new System.Drawing.Size(35, 23);
            this.btn1X1.TabIndex = 15;
            this.btn1X1.Text = "1X1";
            this.btn1X1.UseVisualStyleBackColor = true;
            this.btn1X1.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn1X2
            // 
            this.btn1X2.Location = new System.Drawing.Point(317, 12);
            this.btn1X2.Name = "btn1X2";
            this.btn1X2.Size = new System.Drawing.Size(35, 23);
            this.btn1X2.TabIndex = 14;
            this.btn1X2.Text = "1X2";
            this.btn1X2.UseVisualStyleBackColor = true;
            this.btn1X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(685, 12);
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(186, 45);
            this.trackBar1.TabIndex = 19;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            this.trackBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
            // 
            // btn2X2
            // 
            this.btn2X2.Location = new System.Drawing.Point(358, 12);
            this.btn2X2.Name = "btn2X2";
            this.btn2X2.Size = new System.Drawing.Size(35, 23);
            this.btn2X2.TabIndex = 17;
            this.btn2X2.Text = "2X2";
            this.btn2X2.UseVisualStyleBackColor = true;
            this.btn2X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn2X3
            // 
            this.btn2X3.Location = new System.Drawing.Point(398, 12);
            this.btn2X3.Name = "btn2X3";
            this.btn2X3.Size = new System.Drawing.Size(35, 23);
            this.btn2X3.TabIndex = 16;
            this.btn2X3.Text = "2X3";
            this.btn2X3.UseVisualStyleBackColor = true;
            this.btn2X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X3
            // 
            this.btn3X3.Location = new System.Drawing.Point(439, 12);
            this.btn3X3.Name = "btn3X3";
            this.btn3X3.Size = new System.Drawing.Size(35, 23);
            this.btn3X3.TabIndex = 13;
            this.btn3X3.Text = "3X3";
            this.btn3X3.UseVisualStyleBackColor = true;
            this.btn3X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X4
            // 
            this.btn3X4.Location = new System.Drawing.Point(480, 12);
            this.btn3X4.Name = "btn3X4";
            this.btn3X4.Size = new System.Drawing.Size(35, 23);
            this.btn3X4.TabIndex = 10;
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
            this.btn4X5.TabIndex = 12;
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
            // btnSaveAll
            // 
            this.btnSaveAll.Location = new System.Drawing.Point(174, 12);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(98, 23);
            this.btnSaveAll.TabIndex = 2;
            this.btnSaveAll.Text = "保存已选择图片";
            this.btnSaveAll.UseVisualStyleBackColor = true;
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // btnUnSelectAll
            // 
            this.btnUnSelectAll.Location = new System.Drawing.Point(93, 12);
            this.btnUnSelectAll.Name = "btnUnSelectAll";
            this.btnUnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnUnSelectAll.TabIndex = 1;
            this.btnUnSelectAll.Text = "全部取消";
            this.btnUnSelectAll.UseVisualStyleBackColor = true;
            this.btnUnSelectAll.Click += new System.EventHandler(this.btnUnSelectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 12);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 0;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // cmsSizeConfig
            // 
            this.cmsSizeConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem});
            this.cmsSizeConfig.Name = "cmsSizeConfig";
            this.cmsSizeConfig.Size = new System.Drawing.Size(101, 26);
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItem.Text = "设置";
            this.ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // pictureBoxTable1
            // 
            this.pictureBoxTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxTable1.Imgs = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("pictureBoxTable1.Imgs")));
            this.pictureBoxTable1.Index = 0;
            this.pictureBoxTable1.Item = null;
            this.pictureBoxTable1.Location = new System.Drawing.Point(0, 61);
            this.pictureBoxTable1.Name = "pictureBoxTable1";
            this.pictureBoxTable1.SelectedIndex = ((System.Collections.Generic.List<int>)(resources.GetObject("pictureBoxTable1.SelectedIndex")));
            this.pictureBoxTable1.Size = new System.Drawing.Size(717, 409);
            this.pictureBoxTable1.TabIndex = 2;
            // 
            // pictureBoxList1
            // 
            this.pictureBoxList1.BackColor = System.Drawing.Color.Black;
            this.pictureBoxList1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxList1.Imgs = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("pictureBoxList1.Imgs")));
            this.pictureBoxList1.Index = 0;
            this.pictureBoxList1.Item = null;
            this.pictureBoxList1.Location = new System.Drawing.Point(717, 61);
            this.pictureBoxList1.Name = "pictureBoxList1";
            this.pictureBoxList1.Size = new System.Drawing.Size(166, 409);
            this.pictureBoxList1.TabIndex = 1;
            this.pictureBoxList1.Click += new System.EventHandler(this.pictureBoxList1_Click);
            // 
            // SingleDicomForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(883, 470);
            this.Controls.Add(this.pictureBoxTable1);
            this.Controls.Add(this.pictureBoxList1);
            this.Controls.Add(this.panel1);
            this.Name = "SingleDicomForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图片浏览";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SingleDicomForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.cmsSizeConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
