/*
 * Shows a vertical strip of images from one sequence, with buttons above and below to step or page
 * through it. Images come from the Imgs list, or from the DicomListItem in Item one frame at a
 * time when that list is empty. SetCells creates one PictureBoxListItem row per width-sized square
 * that fits in the strip's height, and it runs again on every size change. UpdateTable then gives
 * row r image Index + r and hides rows past the end, and Index is the number of the image in the
 * top row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public class PictureBoxList : UserControl
    {

        private List<Image> _imgs = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPre;
        private System.Windows.Forms.Button btnPageUp;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPageDown;
        private System.Windows.Forms.Panel panel3;
        private System.ComponentModel.IContainer components = null;

        protected TableLayoutPanel TableLayoutPanel1
        {
            get
            {
                return tableLayoutPanel1;
            }
        }
        private DicomListItem _item;
        /// <summary>
        /// Setting it refreshes the existing rows without rebuilding them; it is read only while
        /// Imgs is empty.
        /// </summary>
        public DicomListItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                UpdateTable();
            }
        }
        /// <summary>
        /// The getter never returns null; setting a list rebuilds the rows, and a non-empty list
        /// takes priority over Item.
        /// </summary>
        public List<Image> Imgs
        {
            get
            {
                if (_imgs == null)
                {
                    _imgs = new List<Image>();
                }
                return _imgs;
            }
            set
            {
                _imgs = value;
                SetCells();
            }
        }
        private int _index = 0;
        /// <summary>
        /// Neither clamped nor applied on set; the four button handlers clamp it and then call
        /// UpdateTable.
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
        /// Counts the Imgs list when it is non-empty, else asks Item, else returns 0.
        /// </summary>
        public int GetCount()
        {
            if (Imgs.Count != 0)
                return Imgs.Count;
            else if (Item != null)
                return Item.ImgCount;
            else
                return 0;
        }
        /// <summary>
        /// 设置行列数和图像列数
        /// </summary>
        public void SetCells()
        {
            // One row per width-sized square that fits vertically: 150 wide by 208 high gives 1
            // row, and 100 by 350 gives 3. A zero width (a minimised window) gives one row, and
            // there is always at least one row.
            int rows = tableLayoutPanel1.Size.Width == 0 ? 1 : tableLayoutPanel1.Size.Height / tableLayoutPanel1.Size.Width;
            rows = rows == 0 ? 1 : rows;
            tableLayoutPanel1.RowCount = rows;
            tableLayoutPanel1.Visible = false;
            //清除行信息
            tableLayoutPanel1.RowStyles.Clear();
            for (int i = 0; i < rows; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / (rows)));

            }
            //清除控件
            for (int i = tableLayoutPanel1.Controls.Count - 1; i >= 0; i--) tableLayoutPanel1.Controls[i].Dispose();
            tableLayoutPanel1.Controls.Clear();

            for (int row = 0; row < rows; row++)
            {
                PictureBoxListItem item = new PictureBoxListItem();
                item.Dock = DockStyle.Fill;
                // Each row keeps a reference back to this list.
                item.List = this;
                tableLayoutPanel1.Controls.Add(item, 0, row);
            }
            UpdateTable();


            tableLayoutPanel1.Visible = true;
        }

        public virtual void UpdateTable()
        {
            // Rows are read from column 0. With 3 rows, Index 8 and 10 images, the rows show
            // images 8 and 9 and the third row is hidden; TotalNum gives every visible row the
            // total count.
            int count = GetCount();
            for (int row = 0; row < tableLayoutPanel1.RowCount; row++)
            {
                PictureBoxListItem item = tableLayoutPanel1.GetControlFromPosition(0, row) as PictureBoxListItem;
                if (Index + row < count)
                {
                    item.Visible = true;
                    item.Img = GetImage(Index + row);
                    item.Index = Index + row;
                    item.TotalNum = count;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        /// <summary>
        /// Item.GetImage is called with true as its second argument. Returns null when neither
        /// source holds the index.
        /// </summary>
        private Image GetImage(int index)
        {
            if (Imgs.Count == 0)
            {
                if (Item != null)
                {
                    return Item.GetImage(index, true);
                }
            }
            else
            {
                if (index < Imgs.Count && index >= 0)
                {
                    return Imgs[index];
                }
            }
            return null;
        }

        public PictureBoxList()
        {
            InitializeComponent();
            // Rows exist from the start, so Item can be set before the first resize.
            SetCells();
        }

        private void PictureBoxList_Load(object sender, EventArgs e)
        {
        }

        private void PictureBoxList_SizeChanged(object sender, EventArgs e)
        {
            // Every resize disposes and recreates the rows, so any row selection is cleared.
            SetCells();
        }

        public void UnSelectAll()
        {
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is PictureBoxListItem)
                {
                    PictureBoxListItem pic = c as PictureBoxListItem;
                    pic.IsSelected = false;
                }
            }
        }

        private void btnPageUp_Click(object sender, EventArgs e)
        {
            // Moves back by one page of rows and stops at 0; the selection is cleared after the
            // refresh.
            Index = Index - tableLayoutPanel1.RowCount < 0 ? 0 : Index - tableLayoutPanel1.RowCount;
            UpdateTable();
            UnSelectAll();
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            Index = Index - 1 < 0 ? 0 : Index - 1;
            UpdateTable();
            UnSelectAll();
        }

        private void btnPageDown_Click(object sender, EventArgs e)
        {
            // Moves forward one page but never past the last image: with 10 images, 3 rows and
            // Index 8, Index + 3 = 11 exceeds 9, so Index becomes 9 and only one row shows.
            // Math.Max keeps Index at 0 when there are no images.
            Index = Math.Max(0, Index + tableLayoutPanel1.RowCount > GetCount() - 1 ? GetCount() - 1 : Index + tableLayoutPanel1.RowCount);
            UpdateTable();
            UnSelectAll();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Index = Math.Max(0, Index + 1 > GetCount() - 1 ? GetCount() - 1 : Index + 1);
            UpdateTable();
            UnSelectAll();
        }

        private void tableLayoutPanel1_Click(object sender, EventArgs e)
        {

        }

        public void triggerClick(EventArgs e)
        {
            this.OnClick(e);
        }

        private void PictureBoxList_Click(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Returns the image number of the topmost selected row, or -1 when no row is selected.
        /// </summary>
        public int GetSelectIndex()
        {
            for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
            {
                PictureBoxListItem control = tableLayoutPanel1.GetControlFromPosition(0, i) as PictureBoxListItem;
                if (control.IsSelected)
                {
                    return control.Index;
                }
            }
            return -1;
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

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPre = new System.Windows.Forms.Button();
            this.btnPageUp = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPageDown = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(150, 208);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.tableLayoutPanel1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPre);
            this.panel1.Controls.Add(this.btnPageUp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 31);
            this.panel1.TabIndex = 1;
            // 
            // btnPre
            // 
            this.btnPre.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPre.Location = new System.Drawing.Point(75, 0);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 31);
            this.btnPre.TabIndex = 1;
            this.btnPre.Text = "<";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnPageUp
            // 
            this.btnPageUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPageUp.Location = new System.Drawing.Point(0, 0);
            this.btnPageUp.Name = "btnPageUp";
            this.btnPageUp.Size = new System.Drawing.Size(75, 31);
            this.btnPageUp.TabIndex = 0;
            this.btnPageUp.Text = "<<";
            this.btnPageUp.UseVisualStyleBackColor = true;
            this.btnPageUp.Click += new System.EventHandler(this.btnPageUp_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnNext);
            this.panel2.Controls.Add(this.btnPageDown);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 239);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(150, 31);
            this.panel2.TabIndex = 2;
            // 
            // btnNext
            // 
            this.btnNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnNext.Location = new System.Drawing.Point(75, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 31);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPageDown
            // 
            this.btnPageDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPageDown.Location = new System.Drawing.Point(0, 0);
            this.btnPageDown.Name = "btnPageDown";
            this.btnPageDown.Size = new System.Drawing.Size(75, 31);
            this.btnPageDown.TabIndex = 0;
            this.btnPageDown.Text = ">>";
            this.btnPageDown.UseVisualStyleBackColor = true;
            this.btnPageDown.Click += new System.EventHandler(this.btnPageDown_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(150, 208);
            this.panel3.TabIndex = 3;
            // 
            // PictureBoxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "PictureBoxList";
            this.Size = new System.Drawing.Size(150, 270);
            this.Load += new System.EventHandler(this.PictureBoxList_Load);
            this.SizeChanged += new System.EventHandler(this.PictureBoxList_SizeChanged);
            this.Click += new System.EventHandler(this.PictureBoxList_Click);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
