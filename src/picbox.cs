/*
 * Shows images as a vertical, scrollable column of PictureBoxes in panel1, each as wide as the
 * panel and as tall as its image's proportions give, with a fixed gap above each. The field T
 * holds the running bottom of the column, so Addimage appends below the last box, while Reset and
 * Reset2 dispose every box, lay the column out again from the top and then store the new bottom in
 * T. Clicking a box opens its image in a modal ImageForm. The context menu's Opening handler
 * records which box was right-clicked, so its menu item can clear that box's image before Reset
 * drops it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public class picbox : UserControl
    {
        /// <summary>
        /// Y is the column's running bottom in unscrolled coordinates: each add first moves it down
        /// by spacing, places the box there, then moves it past the box. Example: spacing 3, panel
        /// 240 wide, an 800x600 image gives ratio 0.75 and height 180, so from Y 0 the box sits at
        /// 3 and Y becomes 183.
        /// </summary>
        System.Drawing.Point T = new System.Drawing.Point(0, 0);
        int spacing = 3;
        /// <summary>
        /// Height over width of the image placed most recently; each placement overwrites it.
        /// </summary>
        double ratio = 1.1;
        System.Collections.Generic.List<Image> images = new System.Collections.Generic.List<Image>();
        /// <summary>
        /// Set by PCIset_Opening to the box the menu opened on, and read by
        /// pciStripMenuItem1_Click.
        /// </summary>
        private PictureBox whichcontrol_name;
        private Panel panel1;
        private ContextMenuStrip PCIset;
        private ToolStripMenuItem pciStripMenuItem1;

        public picbox()
        {
            InitializeComponent();
        }
        public void Addimage(Image image)
        {
            T.Y += spacing;
            PictureBox a = new PictureBox();
            ratio = (double)image.Height / image.Width;
            a.Width = panel1.Width;
            // Convert.ToInt32 rounds the product to the nearest integer, with halves going to the
            // even value.
            a.Height = Convert.ToInt32((panel1.Width*ratio));
            a.Image = image;
            // T is a place in the whole column; the panel places a box relative to its scrolled view.
            a.Location = new Point(T.X + panel1.AutoScrollPosition.X, T.Y + panel1.AutoScrollPosition.Y);
            a.ContextMenuStrip = this.PCIset;
            a.SizeMode = PictureBoxSizeMode.Zoom;
            a.Click += PCI1_Click;
            T.Y += a.Height;
            this.panel1.Controls.Add(a);
        }
        /// <summary>
        /// This overload never sets the box's size, so the box keeps its default size and T
        /// advances by that height rather than by the loaded image's height.
        /// </summary>
        public void Addimage(string b)
        {
            T.Y += spacing;
            PictureBox a = new PictureBox();
            
            // Load reads the image synchronously from the path or URL; if it throws, the method
            // ends with T already moved down by spacing and no box added.
            a.Load(b);
            // T is a place in the whole column; the panel places a box relative to its scrolled view.
            a.Location = new Point(T.X + panel1.AutoScrollPosition.X, T.Y + panel1.AutoScrollPosition.Y);
            a.ContextMenuStrip = this.PCIset;
            a.SizeMode = PictureBoxSizeMode.Zoom;
            a.Click += PCI1_Click;
            T.Y += a.Height;
            this.panel1.Controls.Add(a);
        }

        private void PCI1_Click(object sender, EventArgs e)
        {
           PictureBox im = sender as PictureBox;
            if (im.Image!=null)
            {
                ImageForm f = new ImageForm(im.Image);
               f.ShowDialog();
               f.Dispose();
            }
        }
        /// <summary>
        /// Rebuilds the column from the given list. Each box takes its own image's proportions.
        /// </summary>
        public void Reset2(List<Image> images)
        {
            // Disposing a control removes it from the collection, so the loop runs from the end to
            // keep the remaining indices valid.
            for (int i = this.panel1.Controls.Count - 1; i >= 0; i--) this.panel1.Controls[i].Dispose();
            this.panel1.Controls.Clear();
            // This local shadows the field, so the layout starts at the top; the field is only
            // updated once every box has been placed.
            System.Drawing.Point T = new System.Drawing.Point(0, 0);
            foreach (Image image in images)
            {
                T.Y += spacing;
                PictureBox a = new PictureBox();
                a.Image = image;
                ratio = (double)image.Height / image.Width;
                a.Width = panel1.Width;
                a.Height = Convert.ToInt32((panel1.Width*ratio));
                a.Location = T;
                a.ContextMenuStrip = this.PCIset;
                a.SizeMode = PictureBoxSizeMode.Zoom;
                a.Click += PCI1_Click;
                T.Y += a.Height;
                this.panel1.Controls.Add(a);
            }
            // Saving the new bottom lets a later Addimage continue below the rebuilt column.
            this.T = T;
        }
        /// <summary>
        /// Rebuilds the column from the boxes' own images, in panel order, skipping any box whose
        /// image is null; this is how a box cleared from the menu disappears and the boxes below it
        /// close the gap.
        /// </summary>
        public void Reset()
        {
            List<Image> images = new List<Image>();
            // The loop casts every child to PictureBox, so panel1 must hold nothing else.
            foreach (PictureBox a in this.panel1.Controls)
            {
                if (a.Image != null)
                {
                    images.Add(a.Image);
                } 
            }
            System.Drawing.Point T = new System.Drawing.Point(0, 0);
            for (int i = this.panel1.Controls.Count - 1; i >= 0; i--) this.panel1.Controls[i].Dispose();
            this.panel1.Controls.Clear();
            foreach (Image image in images)
            {
                T.Y += spacing;
                PictureBox a = new PictureBox();
                a.Image = image;
                ratio = (double)image.Height / image.Width;
                a.Width = panel1.Width;
                a.Height = Convert.ToInt32((panel1.Width*ratio));
                a.Location = T;
                a.ContextMenuStrip = this.PCIset;
                a.SizeMode = PictureBoxSizeMode.Zoom;
                a.Click += PCI1_Click;
                T.Y += a.Height;
                this.panel1.Controls.Add(a);
            }
            this.T = T;
        }
        private void pciStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Clearing the image marks the box for removal, since Reset keeps only boxes that
            // still have an image.
            this.whichcontrol_name.Image = null;
            Reset();
        }

        private void PCIset_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip scn = sender as ContextMenuStrip;
            this.whichcontrol_name = scn.SourceControl as PictureBox;
        }
        public List<Image> Getimage()
        {
            List<Image> a = new List<Image>();
            // Images come back in the panel's control order, which is the order they were added.
            foreach (PictureBox i in this.panel1.Controls)
            {
                if (i.Image!=null)
                {
                    a.Add(i.Image);
                }
            }
            return a;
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.PCIset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pciStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PCIset.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(242, 446);
            this.panel1.TabIndex = 0;
            // 
            // PCIset
            // 
            this.PCIset.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PCIset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pciStripMenuItem1});
            this.PCIset.Name = "PCIset";
            this.PCIset.Size = new System.Drawing.Size(211, 56);
            this.PCIset.Opening += new System.ComponentModel.CancelEventHandler(this.PCIset_Opening);
            // 
            // pciStripMenuItem1
            // 
            this.pciStripMenuItem1.Name = "pciStripMenuItem1";
            this.pciStripMenuItem1.Size = new System.Drawing.Size(210, 24);
            this.pciStripMenuItem1.Text = "删除";
            this.pciStripMenuItem1.Click += new System.EventHandler(this.pciStripMenuItem1_Click);
            // 
            // picbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "picbox";
            this.Size = new System.Drawing.Size(242, 446);
            this.PCIset.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
