/*
 * Shows a list of images as a paged grid of row by col equal cells, with context-menu actions that
 * remove a cell or swap it with its neighbour in the list. It is built from either file paths or
 * images, and isst records which. Load calls Reset: for paths, Reset2 loads every path into an
 * image list, clears isst and calls Reset again, so Reset3 lays out the current page. Cell size
 * and page count are recomputed from the panel size on each Reset. The menu handlers recover the
 * clicked cell's list index from its location, edit images in place and rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public class picbox2 : UserControl
    {
        /// <summary>
        /// With the image constructor this is the caller's own list, so removals and swaps here
        /// change that list.
        /// </summary>
        System.Collections.Generic.List<Image> images = null;
        /// <summary>
        /// File paths, read only by Reset2 to fill images.
        /// </summary>
        System.Collections.Generic.List<string> imag = null;
        private PictureBox whichcontrol_name;
        private ContextMenuStrip PCIset;
        private ToolStripMenuItem pciStripMenuItem1;
        private Panel panel5;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        /// <summary>
        /// True while images still has to be loaded from imag.
        /// </summary>
        bool isst = true;
        /// <summary>
        /// page is 1-based; Reset3 clamps it to pagecount.
        /// </summary>
        int page = 1, pagecount = 1;
        /// <summary>
        /// kx is the gap in pixels around and between cells.
        /// </summary>
        int row = 2, col = 2, kx = 5;

        public picbox2(System.Collections.Generic.List<string> a)
        {
            this.imag = a;
            this.isst = true;
            InitializeComponent();
        }
        public picbox2(System.Collections.Generic.List<Image> a)
        {
            this.images = a;
            this.isst = false;
            InitializeComponent();
        }
        private void picbox2_Load(object sender, EventArgs e)
        {
            Reset();
        }
        /// <summary>
        /// Keeps the current page, which Reset3 then clamps to the new page count.
        /// </summary>
        public void ResetRL(int row,int col)
        {
            this.row = row;
            this.col = col;
            Reset();
        }
        public void Reset()
        {
            // Disposing removes each control, so the loop runs from the end.
            for (int i = panel5.Controls.Count - 1; i >= 0; i--) panel5.Controls[i].Dispose();
            panel5.Controls.Clear();
            if (isst == false)
            {
                 // An empty or null list leaves the panel blank.
                 if (this.images!=null&&this.images.Count > 0)
                    {
                        Reset3();
                    }
               
            }
            else
            {
                Reset2();
            }

        }
        private void Reset3()
        {
            this.panel5.Controls.Clear();
            if (this.images != null)
            {
                int icount = images.Count;
                // Rounds up: 9 images in a 2x2 grid give 9/4 = 2 plus 1 for the remainder, so 3
                // pages; 0 images give 0, which the next check raises to 1.
                pagecount = icount / (row * col);
                if (icount % (row * col) != 0)
                {
                    pagecount++;
                }
                if (pagecount < 1) pagecount = 1;
                if (page > pagecount)
                {
                    page = pagecount;
                }
                Point T = new Point(0, 0);
                // With the designer size 589x420, col 2, row 2 and kx 5, cells are (589-15)/2 =
                // 287 wide and (420-15)/2 = 202 tall.
                int Widths = (panel5.Width - (col + 1) * kx) / col;
                int Heights = (panel5.Height - (row + 1) * kx) / row;
                int XH = 0;
                if (images.Count > 0)
                {
                    for (int i = 0; i < row; i++)
                    {
                        T.Y += kx;
                        // XH counts cells placed on this page, and the list index is XH plus the
                        // page's offset; the check stops at the list's end, so the last page may
                        // be partial. Example: 9 images, 2x2, page 3 gives offset 8 and one cell.
                        for (int j = 0; j < col && (XH + (page - 1) * row * col) < images.Count; j++)
                        {
                            // Column j lands at x = kx + j*(Widths+kx), and row i at y = kx +
                            // i*(Heights+kx).
                            T.X += kx;
                            PictureBox a = new PictureBox();
                            a.Width = Widths;
                            a.Height = Heights;
                            a.Image = images[XH + (page - 1) * row * col];
                            a.Location = T;
                            a.BackColor = Color.Black;
                            a.BorderStyle = BorderStyle.FixedSingle;
                            a.ContextMenuStrip = this.PCIset;
                            a.SizeMode = PictureBoxSizeMode.Zoom;
                            a.Click += PCI1_Click;
                            T.X += a.Width;
                            this.panel5.Controls.Add(a);
                            XH++;
                        }
                        T.Y += Heights;
                        T.X = 0;
                    }
                }
            }
        }
        private void Reset2()
        {
            List<Image> a = new List<Image>();
            this.panel5.Controls.Clear();
            if (this.imag != null)
            {
                foreach (string b in imag)
                {
                    PictureBox c = new PictureBox();
                    // Load throws if a path cannot be read, which stops the whole load.
                    c.Load(b);
                    // A clone is kept so the list holds an image apart from c, which is disposed
                    // with its loaded image on the next lines.
                    a.Add(c.Image.Clone() as Image);
                    c.Image.Dispose();
                    c.Dispose();
                }
            }
            // With isst now false, the following Reset goes to Reset3 and does not reload the
            // paths.
            this.images = a;
            this.isst = false;
            Reset();
        }


        private void PCI1_Click(object sender, EventArgs e)
        {
            PictureBox im = sender as PictureBox;
            if (im.Image != null)
            {
                ImageForm f = new ImageForm(im.Image);
                f.ShowDialog();
                f.Dispose();
            }

        }

        
        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        private void button2_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Recovers the cell's column by counting steps of Widths+kx from kx while below its x: a
        /// cell at x 297 with width 287 gives one step (5 &lt; 297, 297 is not), so column 1. The
        /// row comes the same way from y and box height, and the index is the page offset + row*col
        /// + column.
        /// </summary>
        private void pciStripMenuItem1_Click(object sender, EventArgs e)
        {
            int Widths = (panel5.Width - (col + 1) * kx) / col;
            int T = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.X; i += Widths + kx)
            {
                T++;
            }
            int H = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.Y; i += this.whichcontrol_name.Height + kx)
            {
                H++;
            }
            // Only an empty list is guarded against here.
            if (images.Count > 0)
                images.RemoveAt((page - 1) * row * col + H * col + T);
            Reset();
        }

        private void PCIset_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip scn = sender as ContextMenuStrip;
            this.whichcontrol_name = scn.SourceControl as PictureBox;
        }
        public List<Image> Getimage()
        {
            // Returns the live list rather than a copy, so changes made by the caller show on the
            // next Reset.
            return this.images;
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            int Widths = (panel5.Width - (col + 1) * kx) / col;
            int T = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.X; i += Widths + kx)
            {
                T++;
            }
            int H = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.Y; i += this.whichcontrol_name.Height + kx)
            {
                H++;
            }
            // Swaps with the previous list entry, which may sit on the previous page; the first
            // image stays put.
            if ((page - 1) * row * col + H * col + T > 0)
            {
                Image b = images[(page - 1) * row * col + H * col + T - 1];
                images[(page - 1) * row * col + H * col + T - 1] = images[(page - 1) * row * col + H * col + T];
                images[(page - 1) * row * col + H * col + T] = b;
            }
            Reset();
        }


        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            int Widths = (panel5.Width - (col + 1) * kx) / col;
            int T = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.X; i += Widths + kx)
            {
                T++;
            }
            int H = 0;
            for (int i = kx; i < this.whichcontrol_name.Location.Y; i += this.whichcontrol_name.Height + kx)
            {
                H++;
            }
            // Swaps with the next entry; the last image stays put.
            if ((page - 1) * row * col + H * col + T <images.Count-1)
            {
                Image b = images[(page - 1) * row * col + H * col + T + 1];
                images[(page - 1) * row * col + H * col + T + 1] = images[(page - 1) * row * col + H * col + T];
                images[(page - 1) * row * col + H * col + T] = b;
            }
            Reset();
        }

        private void button3_Click(object sender, EventArgs e)
        {

        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PCIset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pciStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.PCIset.SuspendLayout();
            this.SuspendLayout();
            // 
            // PCIset
            // 
            this.PCIset.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PCIset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pciStripMenuItem1,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.PCIset.Name = "PCIset";
            this.PCIset.Size = new System.Drawing.Size(101, 70);
            this.PCIset.Opening += new System.ComponentModel.CancelEventHandler(this.PCIset_Opening);
            // 
            // pciStripMenuItem1
            // 
            this.pciStripMenuItem1.Name = "pciStripMenuItem1";
            this.pciStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.pciStripMenuItem1.Text = "删除";
            this.pciStripMenuItem1.Click += new System.EventHandler(this.pciStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem1.Text = "上移";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem2.Text = "下移";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(589, 420);
            this.panel5.TabIndex = 3;
            // 
            // picbox2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel5);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "picbox2";
            this.Size = new System.Drawing.Size(589, 420);
            this.Load += new System.EventHandler(this.picbox2_Load);
            this.PCIset.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
