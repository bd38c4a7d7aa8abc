/*
 * Holds up to four images in four picture boxes stacked top to bottom. The boxes fill from the top
 * and are kept packed, so no empty box sits above a filled one. Addimage puts each new image in
 * the first empty box, and Getimage reads the images back in that order. A shared right-click menu
 * on filled boxes deletes an image or moves it up or down. Its Opening handler records which box
 * was clicked, and the item handlers act on that box. Clicking a filled box opens its image
 * enlarged in a modal window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
	#region Seleimage
	/// <summary>
	/// 为StudyView的SelectImages方法提供的照片显示控件
	/// </summary>
    public class Seleimage : UserControl
    {
        /// <summary>
        /// The box the context menu was opened on, set by PCIset_Opening before any item can be
        /// clicked and read by the delete and move handlers.
        /// </summary>
        PictureBox whichcontrol_name;

        public Seleimage()
        {
            InitializeComponent();
        }

		/// <summary>
		/// 添加图片到组件
		/// </summary>
		/// <param name="AA"></param>
        public void Addimage(Image AA)
        {
            //往组件添加图片
            if (PCI1.Image == null)
            {
                PCI1.Image = AA;
                // Only filled boxes get the menu, so delete and move can never be opened on an
                // empty box.
                PCI1.ContextMenuStrip = PCIset;
            }
            else if (PCI2.Image == null)
            {
                PCI2.Image = AA;
                PCI2.ContextMenuStrip = PCIset;
            }
            else if (PCI3.Image == null)
            {
                PCI3.Image = AA;
                PCI3.ContextMenuStrip = PCIset;
            }
            else if (PCI4.Image == null)
            {
                PCI4.Image = AA;
                PCI4.ContextMenuStrip = PCIset;
            }
            else MessageBox.Show("最多四张，多余的照片无法显示！");
            // Runs on every call, including after a fifth image was turned away, so all four boxes
            // stretch their image to fit.
            PCI1.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI2.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI3.SizeMode = PictureBoxSizeMode.StretchImage;
            PCI4.SizeMode = PictureBoxSizeMode.StretchImage;
        }


		/// <summary>
		/// 获取图片
		/// </summary>
		/// <returns></returns>
        public List<Image> Getimage()
        {
            // Empty boxes are skipped, so the list holds 0 to 4 images in top-to-bottom order and
            // is empty, not null, when nothing was added.
            List<Image> ss = new List<Image>();
            if (PCI1.Image != null) ss.Add(PCI1.Image);
            if (PCI2.Image != null) ss.Add(PCI2.Image);
            if (PCI3.Image != null) ss.Add(PCI3.Image);
            if (PCI4.Image != null) ss.Add(PCI4.Image);
            return ss;
        }

        //右键菜单点击具体内容。
        //删除项
        private void pciStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Clearing the image leaves a gap, which PICImagereset closes by shifting the lower
            // images up and removing the menu from the box left empty.
            whichcontrol_name.Image = null;
            PICImagereset();
        }

        //右键菜单，判断其是哪个组件需要编辑
        private void PCIset_Opening(object sender, CancelEventArgs e)
        {
            whichcontrol_name = (sender as ContextMenuStrip).SourceControl as PictureBox;
        }

		/// <summary>
		/// 上移图片
		/// </summary>
        //上移，图像序列下标为[1][2][3],将需要移动的图像与上方的图像进行交换。
        private void PCIStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The top box has nothing above it, so moving it up does nothing; any other box swaps
            // its image with the box directly above.
            if (whichcontrol_name.Name == "PCI1")
            {
            }
            else
            {
                if (whichcontrol_name.Name == "PCI2")
                {
                    Image ths = PCI1.Image;
                    PCI1.Image = PCI2.Image;
                    PCI2.Image = ths;
                }
                if (whichcontrol_name.Name == "PCI3")
                {
                    Image ths = PCI2.Image;
                    PCI2.Image = PCI3.Image;
                    PCI3.Image = ths;
                }
                if (whichcontrol_name.Name == "PCI4")
                {
                    Image ths = PCI3.Image;
                    PCI3.Image = PCI4.Image;
                    PCI4.Image = ths;
                }
            }

        }

        //下移 与上一个一样。
        private void PCIStripMenuItem3_Click(object sender, EventArgs e)
        {
            // For example, with A and B in the top two boxes, moving B down gives A, empty, B, and
            // the reset below puts B back in the second box.
            if (whichcontrol_name.Name == "PCI4")
            {

            }
            else
            {
                if (whichcontrol_name.Name == "PCI3")
                {
                    Image ths = PCI4.Image;
                    PCI4.Image = PCI3.Image;
                    PCI3.Image = ths;
                }
                if (whichcontrol_name.Name == "PCI2")
                {
                    Image ths = PCI3.Image;
                    PCI3.Image = PCI2.Image;
                    PCI2.Image = ths;
                }
                if (whichcontrol_name.Name == "PCI1")
                {
                    Image ths = PCI2.Image;
                    PCI2.Image = PCI1.Image;
                    PCI1.Image = ths;
                }
            }
            // The last image moved into the empty box below it goes back up, and the menus follow
            // the images.
            PICImagereset();
        }

        //重新安放图片，用于删除选项
        // 如果有一个图片被删除了，需要将后边的图片往前移动
        private void PICImagereset()
        {

            // Finds the first empty box among the top three and shifts each image below it up by
            // one, emptying the bottom box; for example A, empty, C, D becomes A, C, D, empty. One
            // gap is closed per call, which is all a single deletion leaves when the boxes were
            // packed.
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

            // Runs after the shift, so filled boxes get the shared menu and empty ones lose it.
            if (PCI1.Image != null) PCI1.ContextMenuStrip = PCIset;
            else PCI1.ContextMenuStrip = null;
            if (PCI2.Image != null) PCI2.ContextMenuStrip = PCIset;
            else PCI2.ContextMenuStrip = null;
            if (PCI3.Image != null) PCI3.ContextMenuStrip = PCIset;
            else PCI3.ContextMenuStrip = null;
            if (PCI4.Image != null) PCI4.ContextMenuStrip = PCIset;
            else PCI4.ContextMenuStrip = null;
        }

        //图片太挤了，点击一下就会放大
        private void PCI1_Click(object sender, EventArgs e)
        {
            // All four boxes use this handler, so the clicked box comes from sender; an empty box
            // opens nothing.
            PictureBox tem = sender as PictureBox;
            if (tem.Image != null)
            {
                ImageForm ddd = new ImageForm(tem.Image);
                ddd.ShowDialog();
                ddd.Dispose();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The four boxes share one column of tableLayoutPanel1 at 25 percent height each, with
        /// PCI1 at the top and PCI4 at the bottom, matching the order in which Addimage fills them.
        /// </summary>
        private System.Windows.Forms.PictureBox PCI4;
        private System.Windows.Forms.PictureBox PCI3;
        private System.Windows.Forms.PictureBox PCI2;
        private System.Windows.Forms.PictureBox PCI1;
        private System.Windows.Forms.ContextMenuStrip PCIset;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem pciStripMenuItem3;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PCI4 = new System.Windows.Forms.PictureBox();
            this.PCI3 = new System.Windows.Forms.PictureBox();
            this.PCI2 = new System.Windows.Forms.PictureBox();
            this.PCI1 = new System.Windows.Forms.PictureBox();
            this.PCIset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pciStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pciStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.pciStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PCI4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI1)).BeginInit();
            this.PCIset.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.PCI4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.PCI3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PCI2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.PCI1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(202, 581);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PCI4
            // 
            this.PCI4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI4.Location = new System.Drawing.Point(3, 438);
            this.PCI4.Name = "PCI4";
            this.PCI4.Size = new System.Drawing.Size(196, 140);
            this.PCI4.TabIndex = 3;
            this.PCI4.TabStop = false;
            this.PCI4.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI3
            // 
            this.PCI3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI3.Location = new System.Drawing.Point(3, 293);
            this.PCI3.Name = "PCI3";
            this.PCI3.Size = new System.Drawing.Size(196, 139);
            this.PCI3.TabIndex = 2;
            this.PCI3.TabStop = false;
            this.PCI3.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI2
            // 
            this.PCI2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI2.Location = new System.Drawing.Point(3, 148);
            this.PCI2.Name = "PCI2";
            this.PCI2.Size = new System.Drawing.Size(196, 139);
            this.PCI2.TabIndex = 1;
            this.PCI2.TabStop = false;
            this.PCI2.Click += new System.EventHandler(this.PCI1_Click);
            // 
            // PCI1
            // 
            this.PCI1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PCI1.Location = new System.Drawing.Point(3, 3);
            this.PCI1.Name = "PCI1";
            this.PCI1.Size = new System.Drawing.Size(196, 139);
            this.PCI1.TabIndex = 0;
            this.PCI1.TabStop = false;
            this.PCI1.Click += new System.EventHandler(this.PCI1_Click);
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
            this.pciStripMenuItem2.Text = "上移";
            this.pciStripMenuItem2.Click += new System.EventHandler(this.PCIStripMenuItem2_Click);
            // 
            // pciStripMenuItem3
            // 
            this.pciStripMenuItem3.Name = "pciStripMenuItem3";
            this.pciStripMenuItem3.Size = new System.Drawing.Size(108, 24);
            this.pciStripMenuItem3.Text = "下移";
            this.pciStripMenuItem3.Click += new System.EventHandler(this.PCIStripMenuItem3_Click);
            // 
            // Seleimage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Seleimage";
            this.Size = new System.Drawing.Size(202, 581);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PCI4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PCI1)).EndInit();
            this.PCIset.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
	#endregion
}
