/*
 * One row of a PictureBoxList that shows one image with a one-based "n/total" label. Setting Index
 * or TotalNum redraws the label at once, so the two can be set in either order. A click on the
 * image, on the label or on the control itself goes to one handler, which unselects every row
 * through List, highlights this row and forwards the click to the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// One row of PictureBoxList: the image and its number "n/total". A click selects this row
    /// alone and passes the click on to the list.
    /// </summary>
    public class PictureBoxListItem : UserControl
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblNum;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Passes straight through to the picture box; the getter returns whatever image was last
        /// assigned.
        /// </summary>
        public Image Img
        {
            get
            {
                return pictureBox1.Image;
            }
            set
            {
                pictureBox1.Image = value;
            }
        }

        private int _index = 0;
        /// <summary>
        /// Zero-based image index; shown one-based.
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
                // Redraws the label at once; for example, Index 0 with TotalNum 8 shows "1/8".
                ShowNum();
            }
        }

        private int _totalNum = 0;
        public int TotalNum
        {
            get
            {
                return _totalNum;
            }
            set
            {
                _totalNum = value;
                ShowNum();
            }
        }

        private bool _isSelected = false;
        /// <summary>
        /// The selected row gets an orange frame (the padding shows the back colour).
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
                // The colour shows only in the 3-pixel padding, so the row appears framed.
                BackColor = _isSelected ? Color.Orange : Color.Black;
            }
        }

        /// <summary>
        /// The owning list; the click handler calls its UnSelectAll and triggerClick, so it must be
        /// set before the row can be clicked.
        /// </summary>
        public PictureBoxList List { get; set; }

        public PictureBoxListItem()
        {
            InitializeComponent();
        }

        private void ShowNum()
        {
            // Until TotalNum is set, the label reads "n/0".
            lblNum.Text = string.Format("{0}/{1}", _index + 1, _totalNum);
        }

        private void PictureBoxListItem_Click(object sender, EventArgs e)
        {
            // Only one row is selected at a time; the list's Click lets its owner jump there.
            List.UnSelectAll();
            IsSelected = true;
            List.triggerClick(e);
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblNum = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(144, 126);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.PictureBoxListItem_Click);
            // 
            // lblNum
            // 
            this.lblNum.BackColor = System.Drawing.Color.Black;
            this.lblNum.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNum.ForeColor = System.Drawing.Color.White;
            this.lblNum.Location = new System.Drawing.Point(3, 129);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(144, 18);
            this.lblNum.TabIndex = 1;
            this.lblNum.Text = "0/0";
            this.lblNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNum.Click += new System.EventHandler(this.PictureBoxListItem_Click);
            // 
            // PictureBoxListItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblNum);
            this.Name = "PictureBoxListItem";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(150, 150);
            this.Click += new System.EventHandler(this.PictureBoxListItem_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
