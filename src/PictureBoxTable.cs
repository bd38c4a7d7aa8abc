using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// Grid of rows x columns cells showing images from Index onward, numbered row-major. Images
    /// come from Imgs when it holds any, otherwise from Item. A click on a cell adds its image to
    /// SelectedIndex or takes it out again.
    /// </summary>
    public class PictureBoxTable : UserControl
    {

        private List<Image> _imgs = null;

        /// <summary>
        /// Images of the cells, row-major from Index; null for a cell past the last image. Filled
        /// by UpdateItems and drawn by tableLayoutPanel1_Paint.
        /// </summary>
        private Image[] _cellImgs = new Image[0];

        /// <summary>
        /// The cells are drawn on the panel itself rather than by child controls, so that
        /// DrawToBitmap (ImagePrintForm's PrintPage) captures the images under Mono too.
        /// </summary>
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        private DicomListItem _item;
        public DicomListItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                UpdateItems();
            }
        }
        public List<Image> Imgs
        {
            get
            {
                // Never returns null, so an unset list reads as empty.
                if (_imgs == null)
                {
                    _imgs = new List<Image>();
                }
                return _imgs;
            }
            set
            {
                _imgs = value;
                UpdateItems();
            }
        }
        private int _index = 0;
        /// <summary>
        /// Image shown in the top-left cell. Not snapped to a page; the caller calls UpdateItems.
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

        private List<int> _selectedIndex = new List<int>();
        /// <summary>
        /// Selected image indexes in the order they were clicked.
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
                tableLayoutPanel1.Invalidate();
            }
        }

        public int GetImageCount()
        {
            // A non-empty Imgs takes precedence over Item; an empty one counts as unset.
            if (Imgs.Count != 0)
                return Imgs.Count;
            else if (Item != null)
                return Item.ImgCount;
            else
                return 0;
        }

        /// <summary>
        /// 设置行列数
        /// </summary>
        /// <param name="rows">行数</param>
        /// <param name="cols">列数</param>
        public void SetCells(int rows, int cols)
        {
            tableLayoutPanel1.ColumnCount = cols;
            //清除列信息
            tableLayoutPanel1.ColumnStyles.Clear();
            for (int i = 0; i < cols; i++)
            {
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / (cols)));
            }
            tableLayoutPanel1.RowCount = rows;
            //清除行信息
            tableLayoutPanel1.RowStyles.Clear();
            for (int i = 0; i < rows; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / (rows)));
            }
            UpdateItems();
        }

        /// <summary>
        /// Reads the images of the page from Index and redraws the cells.
        /// </summary>
        public void UpdateItems()
        {
            int count = GetImageCount();
            // An index that points at no image is dropped, e.g. -1 after ImagePrintForm moves the
            // first image forward, or Imgs.Count after it moves the last one back.
            SelectedIndex.RemoveAll(i => i < 0 || i >= count);

            _cellImgs = new Image[tableLayoutPanel1.RowCount * tableLayoutPanel1.ColumnCount];
            for (int i = 0; i < _cellImgs.Length; i++)
            {
                if (Index + i < count)
                {
                    _cellImgs[i] = GetImage(Index + i);
                }
            }
            tableLayoutPanel1.Invalidate();
        }

        private Image GetImage(int index)
        {
            if (Imgs.Count == 0)
            {
                if (Item != null)
                {
                    // Read from the item on each request; Imgs is not filled.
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

        /// <summary>
        /// 下一页
        /// </summary>
        public void PageDown()
        {
            // Moves only when the next page starts at an image, so the last page stays in view:
            // with 10 images, 2x2 cells and Index 8, Index stays 8.
            int cells = tableLayoutPanel1.RowCount * tableLayoutPanel1.ColumnCount;
            if (Index + cells < GetImageCount())
            {
                Index = Index + cells;
            }
            UpdateItems();
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public void PageUp()
        {
            int cells = tableLayoutPanel1.RowCount * tableLayoutPanel1.ColumnCount;
            Index = Index - cells < 0 ? 0 : Index - cells;
            UpdateItems();
        }

        /// <summary>
        /// 全选，所有图像，不只是当前页
        /// </summary>
        public void SelectAll()
        {
            List<int> list = new List<int>();
            for (int i = 0; i < GetImageCount(); i++)
            {
                list.Add(i);
            }
            SelectedIndex = list;
        }

        public void UnSelectAll()
        {
            SelectedIndex = new List<int>();
        }

        /// <summary>
        /// 删除选中的图像。The caller resets SelectedIndex afterwards. Images of Item cannot be
        /// deleted, so with Imgs empty nothing changes.
        /// </summary>
        public void DeleteImages()
        {
            List<int> list = new List<int>(SelectedIndex);
            list.Sort();
            // From the back, so the indexes still to remove keep their places.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] < Imgs.Count)
                {
                    Imgs.RemoveAt(list[i]);
                }
            }
        }

        /// <summary>
        /// 图像前移: swaps the first selected image with the one before it. The first image stays.
        /// SelectedIndex is left as it is; ImagePrintForm moves it afterwards.
        /// </summary>
        public void ForwardImages()
        {
            int index = SelectedIndex[0];
            if (index > 0 && index < Imgs.Count)
            {
                Image img = Imgs[index];
                Imgs[index] = Imgs[index - 1];
                Imgs[index - 1] = img;
            }
        }

        /// <summary>
        /// 图像后移: swaps the first selected image with the one after it. The last image stays.
        /// </summary>
        public void BackImages()
        {
            int index = SelectedIndex[0];
            if (index >= 0 && index < Imgs.Count - 1)
            {
                Image img = Imgs[index];
                Imgs[index] = Imgs[index + 1];
                Imgs[index + 1] = img;
            }
        }

        /// <summary>
        /// 保存选中的图像
        /// </summary>
        /// <param name="fileName">保存的路径和文件名</param>
        public void SaveImages(string fileName)
        {
            // Numbered by the image's one-based place, as the thumbnails count it: fileName
            // "scan" with image 4 selected gives "scan_005.jpg".
            for (int i = 0; i < SelectedIndex.Count; i++)
            {
                Image img = GetImage(SelectedIndex[i]);
                string name = fileName + "_" + string.Format("{0:D3}.jpg", SelectedIndex[i] + 1);
                img.Save(name, ImageFormat.Jpeg);
            }
        }

        public PictureBoxTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cell rectangle of the n-th cell of the page, for the panel's current size.
        /// </summary>
        private Rectangle GetCellRectangle(int n)
        {
            int cols = tableLayoutPanel1.ColumnCount;
            int rows = tableLayoutPanel1.RowCount;
            int row = n / cols;
            int col = n % cols;
            int left = tableLayoutPanel1.Width * col / cols;
            int top = tableLayoutPanel1.Height * row / rows;
            return new Rectangle(left, top, tableLayoutPanel1.Width * (col + 1) / cols - left, tableLayoutPanel1.Height * (row + 1) / rows - top);
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            for (int i = 0; i < _cellImgs.Length; i++)
            {
                Rectangle cell = GetCellRectangle(i);
                Image img = _cellImgs[i];
                if (img != null)
                {
                    // Fitted into the cell without changing its aspect ratio and centred, like a
                    // PictureBox in Zoom mode, leaving a 3 px margin for the selection frame.
                    Rectangle inner = Rectangle.Inflate(cell, -3, -3);
                    double s = Math.Min((double)inner.Width / img.Width, (double)inner.Height / img.Height);
                    int w = (int)(img.Width * s);
                    int h = (int)(img.Height * s);
                    g.DrawImage(img, inner.Left + (inner.Width - w) / 2, inner.Top + (inner.Height - h) / 2, w, h);
                }
                if (SelectedIndex.Contains(Index + i))
                {
                    using (Pen pen = new Pen(Color.Red, 3))
                    {
                        g.DrawRectangle(pen, cell.Left + 1, cell.Top + 1, cell.Width - 3, cell.Height - 3);
                    }
                }
            }
        }

        private void tableLayoutPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            int cols = tableLayoutPanel1.ColumnCount;
            int rows = tableLayoutPanel1.RowCount;
            int col = e.X * cols / tableLayoutPanel1.Width;
            int row = e.Y * rows / tableLayoutPanel1.Height;
            int index = Index + row * cols + col;
            // A click past the last image selects nothing.
            if (index >= GetImageCount())
                return;
            if (SelectedIndex.Contains(index))
            {
                SelectedIndex.Remove(index);
            }
            else
            {
                SelectedIndex.Add(index);
            }
            tableLayoutPanel1.Invalidate();
        }

        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            tableLayoutPanel1.Invalidate();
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
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 300);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            this.tableLayoutPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseClick);
            this.tableLayoutPanel1.Resize += new System.EventHandler(this.tableLayoutPanel1_Resize);
            // 
            // PictureBoxTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PictureBoxTable";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
