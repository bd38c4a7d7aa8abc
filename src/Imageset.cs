/*
 * A WinForms user control that shows one labelled group of up to four images side by side and lets
 * the user enlarge, delete or reorder them. The images sit in four PictureBoxes filled from left
 * to right, and one shared context menu is attached to the boxes that hold an image. Opening that
 * menu stores the clicked box in whichcontrol_name, and the delete and move handlers then act on
 * that box. After a delete or a right move, PICImagereset slides later images left into the first
 * empty box and reassigns the menus to match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    //<summary>
    //图片类，用于管理病历一天中的图片，会输出图片缩略图；
    //</summary>
    public class Imageset : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set by PCIset_Opening just before the menu shows, so the menu item handlers know which
        /// of the four boxes the shared menu was opened on.
        /// </summary>
        private PictureBox whichcontrol_name;
        private System.Windows.Forms.Label Name1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox PCI2;
        private System.Windows.Forms.PictureBox PCI1;
        private System.Windows.Forms.PictureBox PCI3;
        private System.Windows.Forms.PictureBox PCI4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip PCIset;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem3;
        /// <summary>
        /// Owns PCIset, so disposing this container in Dispose also disposes the context menu.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //<summary>
        //构造函数
        //</summary>
        public Imageset()
        {
            InitializeComponent();
            // With every box empty, this call only detaches the menu from all four boxes.
            PICImagereset();
        }
        //<summary>
        //构造函数
        //</summary>
        //<param name="aa">图片组名（日期）</param>
        //<param name="bb">图片集合</param>
        public Imageset(string aa, System.Collections.Generic.List<Image> bb)
        {
            InitializeComponent();
            Name1.Text = aa;
            // Each image goes into the first box that is still empty. A null list makes this loop
            // throw.
            foreach (var t in bb)
            {
                if (PCI1.Image == null)
                {
                    PCI1.Image = t;
                    PCI1.ContextMenuStrip = PCIset;
                }
                else if (PCI2.Image == null)
                {
                    PCI2.Image = t;
                    PCI2.ContextMenuStrip = PCIset;
                }
                else if (PCI3.Image == null)
                {
                    PCI3.Image = t;
                    PCI3.ContextMenuStrip = PCIset;
                }
                else if (PCI4.Image == null)
                {
                    PCI4.Image = t;
                    PCI4.ContextMenuStrip = PCIset;
                }
                else MessageBox.Show("最多四张，多余的照片无法显示！");
            }
            PCI1.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI2.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI3.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI4.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        //<summary>
        //删除该图片响应事件
        //</summary>
        private void pciStripMenuItem1_Click(object sender, EventArgs e)
        {
            whichcontrol_name.Image = null;
            // Closes the gap left by the deleted image, so [A, null, C, D] becomes [A, C, D,
            // null], and removes the menu from the now empty last box.
            PICImagereset();
        }
        //<summary>
        //定位菜单条内的picturebox控件，用于接下来的修改或删除操作;
        //</summary>
        private void PCIset_Opening(object sender, CancelEventArgs e)
        {
            // SourceControl is the control the menu was opened on, and the menu is attached only
            // to the four boxes, so this is one of PCI1 to PCI4.
            whichcontrol_name = ((sender as ContextMenuStrip).SourceControl) as PictureBox;
        }
        //<summary>
        //左移事件响应
        //</summary>
        private void PCIStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The first box has nothing to its left, so nothing happens.
            if (whichcontrol_name.Name == "PCI1") { 
            }
            else
            {
                if (whichcontrol_name.Name == "PCI2")
                {
                    Image imagetem = PCI1.Image;
                    PCI1.Image = PCI2.Image;
                    PCI2.Image = imagetem;
                }
                if (whichcontrol_name.Name == "PCI3")
                {
                    Image imagetem = PCI2.Image;
                    PCI2.Image = PCI3.Image;
                    PCI3.Image = imagetem;
                }
                if (whichcontrol_name.Name == "PCI4")
                {
                    Image imagetem = PCI3.Image;
                    PCI3.Image = PCI4.Image;
                    PCI4.Image = imagetem;
                }
            }
        }
        //<summary>
        //右移事件响应
        //</summary>
        private void PCIStripMenuItem3_Click(object sender, EventArgs e)
        {
            // The last box has nothing to its right, so nothing happens.
            if (whichcontrol_name.Name == "PCI4") { }
            else {
                if (whichcontrol_name.Name == "PCI3")
                {
                    Image imagetem = PCI4.Image;
                    PCI4.Image = PCI3.Image;
                    PCI3.Image = imagetem;
                }
                if (whichcontrol_name.Name == "PCI2")
                {
                    Image imagetem = PCI3.Image;
                    PCI3.Image = PCI2.Image;
                    PCI2.Image = imagetem;
                }
                if (whichcontrol_name.Name == "PCI1")
                {
                    Image imagetem = PCI2.Image;
                    PCI2.Image = PCI1.Image;
                    PCI1.Image = imagetem;
                }
            }
            // The last image moved into the empty box after it slides back, and the menus follow
            // the images.
            PICImagereset();
        }

        //<summary>
        //重定位图片组中的图片
        //</summary>
        private void PICImagereset()
        {
            // Only the first empty box is filled, by shifting every later box left by one, so a
            // single gap is closed per call.
            if (PCI1.Image == null)
            {
                if (PCI2.Image != null || PCI3.Image != null || PCI4.Image != null)
                {
                    PCI1.Image = PCI2.Image;
                    PCI2.Image = PCI3.Image;
                    PCI3.Image = PCI4.Image;
                    PCI4.Image = null;
                }
            }
            else if (PCI2.Image == null)
            {
                if (PCI3.Image != null || PCI4.Image != null)
                {
                    PCI2.Image = PCI3.Image;
                    PCI3.Image = PCI4.Image;
                    PCI4.Image = null;
                }
            }
            else if (PCI3.Image == null)
            {
                if (PCI4.Image != null)
                {
                    PCI3.Image = PCI4.Image;
                    PCI4.Image = null;
                }
            }
            // The menu follows the images, so an empty box cannot open the menu and become
            // whichcontrol_name.
            if (PCI1.Image != null) PCI1.ContextMenuStrip = PCIset;
            else PCI1.ContextMenuStrip = null;
            if (PCI2.Image != null) PCI2.ContextMenuStrip = PCIset;
            else PCI2.ContextMenuStrip = null;
            if (PCI3.Image != null) PCI3.ContextMenuStrip = PCIset;
            else PCI3.ContextMenuStrip = null;
            if (PCI4.Image != null) PCI4.ContextMenuStrip = PCIset;
            else PCI4.ContextMenuStrip = null;
        }
        //<summary>
        //单击图片放大
        //</summary>
        private void PCI1_Click(object sender, EventArgs e)
        {
            // All four boxes share this handler, so the clicked box comes from sender.
            var p = sender as PictureBox;
            if (p.Image != null)
            { ImageForm t = new ImageForm(p.Image); t.ShowDialog(); t.Dispose(); }
        }

        /// <summary>
        /// When disposing is true, frees the container that holds the context menu, then lets the
        /// base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a top panel holding the group label over a one-row table with four 25% columns,
        /// one per box, and wires every box's Click to PCI1_Click and each menu item to its
        /// handler. Layout is suspended while the controls are set up and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Name1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PCI2 = new System.Windows.Forms.PictureBox();
            this.PCI1 = new System.Windows.Forms.PictureBox();
            this.PCI3 = new System.Windows.Forms.PictureBox();
            this.PCI4 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.PCIset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pciStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pciStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.pciStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PCI2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI4)).BeginInit();
            this.panel2.SuspendLayout();
            this.PCIset.SuspendLayout();
            this.SuspendLayout();
            // 
            // Name1
            // 
            this.Name1.AutoSize = true;
            this.Name1.Font = new System.Drawing.Font("宋体", 12F);
            this.Name1.Location = new System.Drawing.Point(14, 8);
            this.Name1.Name = "Name1";
            this.Name1.Size = new System.Drawing.Size(69, 20);
            this.Name1.TabIndex = 0;
            this.Name1.Text = "label1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(773, 319);
            this.panel1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.PCI2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.PCI1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PCI3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.PCI4, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 38);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 281F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(773, 281);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // PCI2
            // 
            this.PCI2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI2.Location = new System.Drawing.Point(196, 3);
            this.PCI2.Name = "PCI2";
            this.PCI2.Size = new System.Drawing.Size(187, 275);
            this.PCI2.TabIndex = 1;
            this.PCI2.TabStop = false;
            this.PCI2.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI1
            // 
            this.PCI1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI1.Location = new System.Drawing.Point(3, 3);
            this.PCI1.Name = "PCI1";
            this.PCI1.Size = new System.Drawing.Size(187, 275);
            this.PCI1.TabIndex = 2;
            this.PCI1.TabStop = false;
            this.PCI1.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI3
            // 
            this.PCI3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI3.Location = new System.Drawing.Point(389, 3);
            this.PCI3.Name = "PCI3";
            this.PCI3.Size = new System.Drawing.Size(187, 275);
            this.PCI3.TabIndex = 3;
            this.PCI3.TabStop = false;
            this.PCI3.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI4
            // 
            this.PCI4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI4.Location = new System.Drawing.Point(582, 3);
            this.PCI4.Name = "PCI4";
            this.PCI4.Size = new System.Drawing.Size(188, 275);
            this.PCI4.TabIndex = 4;
            this.PCI4.TabStop = false;
            this.PCI4.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel2.Controls.Add(this.Name1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(773, 38);
            this.panel2.TabIndex = 1;
            // 
            // PCIset
            // 
            this.PCIset.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PCIset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pciStripMenuItem1,
            this.pciStripMenuItem2,
            this.pciStripMenuItem3});
            this.PCIset.Name = "PCIset";
            this.PCIset.Size = new System.Drawing.Size(109, 76);
            this.PCIset.Opening += new System.ComponentModel.CancelEventHandler(this.PCIset_Opening);
            // 
            // pciStripMenuItem1
            // 
            this.pciStripMenuItem1.Name = "pciStripMenuItem1";
            this.pciStripMenuItem1.Size = new System.Drawing.Size(108, 24);
            this.pciStripMenuItem1.Text = "删除";
            this.pciStripMenuItem1.Click += new System.EventHandler(this.pciStripMenuItem1_Click);
            // 
            // pciStripMenuItem2
            // 
            this.pciStripMenuItem2.Name = "pciStripMenuItem2";
            this.pciStripMenuItem2.Size = new System.Drawing.Size(108, 24);
            this.pciStripMenuItem2.Text = "左移";
            this.pciStripMenuItem2.Click += new System.EventHandler(this.PCIStripMenuItem2_Click);
            // 
            // pciStripMenuItem3
            // 
            this.pciStripMenuItem3.Name = "pciStripMenuItem3";
            this.pciStripMenuItem3.Size = new System.Drawing.Size(108, 24);
            this.pciStripMenuItem3.Text = "右移";
            this.pciStripMenuItem3.Click += new System.EventHandler(this.PCIStripMenuItem3_Click);
            // 
            // Imageset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "Imageset";
            this.Size = new System.Drawing.Size(773, 319);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PCI2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI4)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.PCIset.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
