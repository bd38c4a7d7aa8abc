
namespace com.soltalin.medical.jalvelor
{
    partial class ImagePrintForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePrintForm));
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.xxwhbtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.surgerydatetxt = new System.Windows.Forms.TextBox();
            this.surgerynametxt = new System.Windows.Forms.TextBox();
            this.wardtxt = new System.Windows.Forms.TextBox();
            this.birthtxt = new System.Windows.Forms.TextBox();
            this.agetxt = new System.Windows.Forms.TextBox();
            this.agelbl = new System.Windows.Forms.Label();
            this.wardcombo = new System.Windows.Forms.ComboBox();
            this.nametxt = new System.Windows.Forms.TextBox();
            this.surgerynamecombo = new System.Windows.Forms.ComboBox();
            this.surgerydatalbl = new System.Windows.Forms.Label();
            this.surgerynamelbl = new System.Windows.Forms.Label();
            this.inpatientnotxt = new System.Windows.Forms.TextBox();
            this.sextxt = new System.Windows.Forms.TextBox();
            this.inpatientwardlbl = new System.Windows.Forms.Label();
            this.inpatientnolbl = new System.Windows.Forms.Label();
            this.birthlbl = new System.Windows.Forms.Label();
            this.sexlbl = new System.Windows.Forms.Label();
            this.namelbl = new System.Windows.Forms.Label();
            this.cmsSizeConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImgDelete = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pagesetbtn = new System.Windows.Forms.Button();
            this.Print = new System.Windows.Forms.Button();
            this.QuickPrint = new System.Windows.Forms.Button();
            this.printview = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ImgBackbtn = new System.Windows.Forms.Button();
            this.ImgForwardbtn = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnSizeConf = new System.Windows.Forms.Button();
            this.btn1X1 = new System.Windows.Forms.Button();
            this.btn1X2 = new System.Windows.Forms.Button();
            this.btn2X2 = new System.Windows.Forms.Button();
            this.btn2X3 = new System.Windows.Forms.Button();
            this.btn3X3 = new System.Windows.Forms.Button();
            this.btn3X4 = new System.Windows.Forms.Button();
            this.btn4X4 = new System.Windows.Forms.Button();
            this.btn4X5 = new System.Windows.Forms.Button();
            this.pictureBoxTable1 = new PictureBoxTable();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.cmsSizeConfig.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // xxwhbtn
            // 
            this.xxwhbtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.xxwhbtn.Location = new System.Drawing.Point(4, 4);
            this.xxwhbtn.Name = "xxwhbtn";
            this.xxwhbtn.Size = new System.Drawing.Size(62, 26);
            this.xxwhbtn.TabIndex = 29;
            this.xxwhbtn.Text = "信息维护";
            this.xxwhbtn.UseVisualStyleBackColor = true;
            this.xxwhbtn.Click += new System.EventHandler(this.xxwhbtn_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxTable1, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 59);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(666, 626);
            this.tableLayoutPanel1.TabIndex = 35;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(660, 53);
            this.panel4.TabIndex = 37;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.DarkBlue;
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Location = new System.Drawing.Point(53, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(600, 53);
            this.panel3.TabIndex = 35;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("黑体", 14.25F);
            this.label9.ForeColor = System.Drawing.SystemColors.Window;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(5, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(313, 19);
            this.label9.TabIndex = 34;
            this.label9.Text = "样例协作诊疗中心介入影像";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("黑体", 15.75F, System.Drawing.FontStyle.Bold);
            this.label8.ForeColor = System.Drawing.SystemColors.Window;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(3, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(252, 21);
            this.label8.TabIndex = 33;
            this.label8.Text = "样例诊疗中心介入影像";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(53, 53);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.Controls.Add(this.surgerydatetxt);
            this.panel2.Controls.Add(this.surgerynametxt);
            this.panel2.Controls.Add(this.wardtxt);
            this.panel2.Controls.Add(this.birthtxt);
            this.panel2.Controls.Add(this.agetxt);
            this.panel2.Controls.Add(this.agelbl);
            this.panel2.Controls.Add(this.wardcombo);
            this.panel2.Controls.Add(this.nametxt);
            this.panel2.Controls.Add(this.surgerynamecombo);
            this.panel2.Controls.Add(this.surgerydatalbl);
            this.panel2.Controls.Add(this.surgerynamelbl);
            this.panel2.Controls.Add(this.inpatientnotxt);
            this.panel2.Controls.Add(this.sextxt);
            this.panel2.Controls.Add(this.inpatientwardlbl);
            this.panel2.Controls.Add(this.inpatientnolbl);
            this.panel2.Controls.Add(this.birthlbl);
            this.panel2.Controls.Add(this.sexlbl);
            this.panel2.Controls.Add(this.namelbl);
            this.panel2.Location = new System.Drawing.Point(3, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(643, 55);
            this.panel2.TabIndex = 36;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint_1);
            // 
            // surgerydatetxt
            // 
            this.surgerydatetxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.surgerydatetxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.surgerydatetxt.Location = new System.Drawing.Point(548, 32);
            this.surgerydatetxt.Name = "surgerydatetxt";
            this.surgerydatetxt.Size = new System.Drawing.Size(95, 19);
            this.surgerydatetxt.TabIndex = 39;
            // 
            // surgerynametxt
            // 
            this.surgerynametxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.surgerynametxt.Location = new System.Drawing.Point(302, 31);
            this.surgerynametxt.Name = "surgerynametxt";
            this.surgerynametxt.Size = new System.Drawing.Size(157, 26);
            this.surgerynametxt.TabIndex = 38;
            // 
            // wardtxt
            // 
            this.wardtxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.wardtxt.Location = new System.Drawing.Point(91, 33);
            this.wardtxt.Name = "wardtxt";
            this.wardtxt.Size = new System.Drawing.Size(120, 26);
            this.wardtxt.TabIndex = 37;
            // 
            // birthtxt
            // 
            this.birthtxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.birthtxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.birthtxt.Location = new System.Drawing.Point(548, 4);
            this.birthtxt.Name = "birthtxt";
            this.birthtxt.Size = new System.Drawing.Size(95, 19);
            this.birthtxt.TabIndex = 36;
            // 
            // agetxt
            // 
            this.agetxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.agetxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.agetxt.Location = new System.Drawing.Point(270, 4);
            this.agetxt.Name = "agetxt";
            this.agetxt.Size = new System.Drawing.Size(39, 19);
            this.agetxt.TabIndex = 34;
            // 
            // agelbl
            // 
            this.agelbl.AutoSize = true;
            this.agelbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.agelbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.agelbl.Location = new System.Drawing.Point(218, 4);
            this.agelbl.Name = "agelbl";
            this.agelbl.Size = new System.Drawing.Size(51, 16);
            this.agelbl.TabIndex = 33;
            this.agelbl.Text = "年龄:";
            // 
            // wardcombo
            // 
            this.wardcombo.DropDownHeight = 165;
            this.wardcombo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.wardcombo.FormattingEnabled = true;
            this.wardcombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wardcombo.IntegralHeight = false;
            this.wardcombo.ItemHeight = 16;
            this.wardcombo.Location = new System.Drawing.Point(91, 31);
            this.wardcombo.MaxDropDownItems = 60;
            this.wardcombo.Name = "wardcombo";
            this.wardcombo.Size = new System.Drawing.Size(120, 24);
            this.wardcombo.TabIndex = 32;
            this.wardcombo.DropDown += new System.EventHandler(this.wardcombo_DropDown);
            // 
            // nametxt
            // 
            this.nametxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.nametxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.nametxt.Location = new System.Drawing.Point(52, 4);
            this.nametxt.Name = "nametxt";
            this.nametxt.Size = new System.Drawing.Size(73, 19);
            this.nametxt.TabIndex = 31;
            // 
            // surgerynamecombo
            // 
            this.surgerynamecombo.DropDownHeight = 165;
            this.surgerynamecombo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.surgerynamecombo.FormattingEnabled = true;
            this.surgerynamecombo.IntegralHeight = false;
            this.surgerynamecombo.ItemHeight = 16;
            this.surgerynamecombo.Location = new System.Drawing.Point(302, 27);
            this.surgerynamecombo.MaxDropDownItems = 60;
            this.surgerynamecombo.Name = "surgerynamecombo";
            this.surgerynamecombo.Size = new System.Drawing.Size(157, 24);
            this.surgerynamecombo.TabIndex = 30;
            this.surgerynamecombo.DropDown += new System.EventHandler(this.surgerynamecombo_DropDown);
            // 
            // surgerydatalbl
            // 
            this.surgerydatalbl.AutoSize = true;
            this.surgerydatalbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.surgerydatalbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.surgerydatalbl.Location = new System.Drawing.Point(460, 31);
            this.surgerydatalbl.Name = "surgerydatalbl";
            this.surgerydatalbl.Size = new System.Drawing.Size(85, 16);
            this.surgerydatalbl.TabIndex = 29;
            this.surgerydatalbl.Text = "手术日期:";
            // 
            // surgerynamelbl
            // 
            this.surgerynamelbl.AutoSize = true;
            this.surgerynamelbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.surgerynamelbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.surgerynamelbl.Location = new System.Drawing.Point(216, 31);
            this.surgerynamelbl.Name = "surgerynamelbl";
            this.surgerynamelbl.Size = new System.Drawing.Size(85, 16);
            this.surgerynamelbl.TabIndex = 28;
            this.surgerynamelbl.Text = "手术名称:";
            // 
            // inpatientnotxt
            // 
            this.inpatientnotxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.inpatientnotxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.inpatientnotxt.Location = new System.Drawing.Point(376, 4);
            this.inpatientnotxt.Name = "inpatientnotxt";
            this.inpatientnotxt.Size = new System.Drawing.Size(82, 19);
            this.inpatientnotxt.TabIndex = 26;
            // 
            // sextxt
            // 
            this.sextxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sextxt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.sextxt.Location = new System.Drawing.Point(184, 4);
            this.sextxt.Name = "sextxt";
            this.sextxt.Size = new System.Drawing.Size(24, 19);
            this.sextxt.TabIndex = 24;
            this.sextxt.Text = "男";
            // 
            // inpatientwardlbl
            // 
            this.inpatientwardlbl.AutoSize = true;
            this.inpatientwardlbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.inpatientwardlbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.inpatientwardlbl.Location = new System.Drawing.Point(0, 31);
            this.inpatientwardlbl.Name = "inpatientwardlbl";
            this.inpatientwardlbl.Size = new System.Drawing.Size(85, 16);
            this.inpatientwardlbl.TabIndex = 22;
            this.inpatientwardlbl.Text = "住院科室:";
            // 
            // inpatientnolbl
            // 
            this.inpatientnolbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.inpatientnolbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.inpatientnolbl.Location = new System.Drawing.Point(309, 4);
            this.inpatientnolbl.Name = "inpatientnolbl";
            this.inpatientnolbl.Size = new System.Drawing.Size(68, 16);
            this.inpatientnolbl.TabIndex = 21;
            this.inpatientnolbl.Text = "住院号:";
            // 
            // birthlbl
            // 
            this.birthlbl.AutoSize = true;
            this.birthlbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.birthlbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.birthlbl.Location = new System.Drawing.Point(460, 4);
            this.birthlbl.Name = "birthlbl";
            this.birthlbl.Size = new System.Drawing.Size(85, 16);
            this.birthlbl.TabIndex = 20;
            this.birthlbl.Text = "出生年月:";
            // 
            // sexlbl
            // 
            this.sexlbl.AutoSize = true;
            this.sexlbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.sexlbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sexlbl.Location = new System.Drawing.Point(133, 4);
            this.sexlbl.Name = "sexlbl";
            this.sexlbl.Size = new System.Drawing.Size(51, 16);
            this.sexlbl.TabIndex = 19;
            this.sexlbl.Text = "性别:";
            // 
            // namelbl
            // 
            this.namelbl.BackColor = System.Drawing.Color.Transparent;
            this.namelbl.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.namelbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.namelbl.Location = new System.Drawing.Point(2, 4);
            this.namelbl.Name = "namelbl";
            this.namelbl.Size = new System.Drawing.Size(51, 16);
            this.namelbl.TabIndex = 18;
            this.namelbl.Text = "姓名:";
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
            // ImgDelete
            // 
            this.ImgDelete.Location = new System.Drawing.Point(69, 4);
            this.ImgDelete.Name = "ImgDelete";
            this.ImgDelete.Size = new System.Drawing.Size(62, 26);
            this.ImgDelete.TabIndex = 36;
            this.ImgDelete.Text = "删除";
            this.ImgDelete.UseVisualStyleBackColor = true;
            this.ImgDelete.Click += new System.EventHandler(this.ImgDelete_Click_1);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(3, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(654, 61);
            this.tabControl1.TabIndex = 37;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.pagesetbtn);
            this.tabPage1.Controls.Add(this.Print);
            this.tabPage1.Controls.Add(this.QuickPrint);
            this.tabPage1.Controls.Add(this.printview);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(646, 35);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "打印设置";
            // 
            // pagesetbtn
            // 
            this.pagesetbtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pagesetbtn.Location = new System.Drawing.Point(187, 4);
            this.pagesetbtn.Name = "pagesetbtn";
            this.pagesetbtn.Size = new System.Drawing.Size(62, 26);
            this.pagesetbtn.TabIndex = 24;
            this.pagesetbtn.Text = "页面设置";
            this.pagesetbtn.UseVisualStyleBackColor = true;
            this.pagesetbtn.Click += new System.EventHandler(this.pagesetbtn_Click);
            // 
            // Print
            // 
            this.Print.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Print.Location = new System.Drawing.Point(0, 4);
            this.Print.Name = "Print";
            this.Print.Size = new System.Drawing.Size(62, 26);
            this.Print.TabIndex = 21;
            this.Print.Text = "打印";
            this.Print.UseVisualStyleBackColor = true;
            this.Print.Click += new System.EventHandler(this.Print_Click);
            // 
            // QuickPrint
            // 
            this.QuickPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.QuickPrint.Location = new System.Drawing.Point(125, 4);
            this.QuickPrint.Name = "QuickPrint";
            this.QuickPrint.Size = new System.Drawing.Size(62, 26);
            this.QuickPrint.TabIndex = 23;
            this.QuickPrint.Text = "快捷打印";
            this.QuickPrint.UseVisualStyleBackColor = true;
            this.QuickPrint.Click += new System.EventHandler(this.QuickPrint_Click);
            // 
            // printview
            // 
            this.printview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.printview.Location = new System.Drawing.Point(63, 4);
            this.printview.Name = "printview";
            this.printview.Size = new System.Drawing.Size(62, 26);
            this.printview.TabIndex = 22;
            this.printview.Text = "打印预览";
            this.printview.UseVisualStyleBackColor = true;
            this.printview.Click += new System.EventHandler(this.printview_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.ImgBackbtn);
            this.tabPage2.Controls.Add(this.ImgForwardbtn);
            this.tabPage2.Controls.Add(this.xxwhbtn);
            this.tabPage2.Controls.Add(this.ImgDelete);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(646, 35);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "编辑";
            // 
            // ImgBackbtn
            // 
            this.ImgBackbtn.Location = new System.Drawing.Point(199, 4);
            this.ImgBackbtn.Name = "ImgBackbtn";
            this.ImgBackbtn.Size = new System.Drawing.Size(62, 26);
            this.ImgBackbtn.TabIndex = 38;
            this.ImgBackbtn.Text = "图像后移";
            this.ImgBackbtn.UseVisualStyleBackColor = true;
            this.ImgBackbtn.Click += new System.EventHandler(this.ImgBackbtn_Click);
            // 
            // ImgForwardbtn
            // 
            this.ImgForwardbtn.Location = new System.Drawing.Point(134, 4);
            this.ImgForwardbtn.Name = "ImgForwardbtn";
            this.ImgForwardbtn.Size = new System.Drawing.Size(62, 26);
            this.ImgForwardbtn.TabIndex = 37;
            this.ImgForwardbtn.Text = "图像前移";
            this.ImgForwardbtn.UseVisualStyleBackColor = true;
            this.ImgForwardbtn.Click += new System.EventHandler(this.ImgForwardbtn_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.btnSizeConf);
            this.tabPage3.Controls.Add(this.btn1X1);
            this.tabPage3.Controls.Add(this.btn1X2);
            this.tabPage3.Controls.Add(this.btn2X2);
            this.tabPage3.Controls.Add(this.btn2X3);
            this.tabPage3.Controls.Add(this.btn3X3);
            this.tabPage3.Controls.Add(this.btn3X4);
            this.tabPage3.Controls.Add(this.btn4X4);
            this.tabPage3.Controls.Add(this.btn4X5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(646, 35);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "图像排列";
            // 
            // btnSizeConf
            // 
            this.btnSizeConf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSizeConf.Location = new System.Drawing.Point(289, 4);
            this.btnSizeConf.Name = "btnSizeConf";
            this.btnSizeConf.Size = new System.Drawing.Size(35, 26);
            this.btnSizeConf.TabIndex = 37;
            this.btnSizeConf.Text = "?X?";
            this.btnSizeConf.UseVisualStyleBackColor = true;
            this.btnSizeConf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSizeConf_MouseClick);
            // 
            // btn1X1
            // 
            this.btn1X1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn1X1.Location = new System.Drawing.Point(0, 4);
            this.btn1X1.Name = "btn1X1";
            this.btn1X1.Size = new System.Drawing.Size(35, 26);
            this.btn1X1.TabIndex = 34;
            this.btn1X1.Text = "1X1";
            this.btn1X1.UseVisualStyleBackColor = true;
            this.btn1X1.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn1X2
            // 
            this.btn1X2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn1X2.Location = new System.Drawing.Point(36, 4);
            this.btn1X2.Name = "btn1X2";
            this.btn1X2.Size = new System.Drawing.Size(35, 26);
            this.btn1X2.TabIndex = 33;
            this.btn1X2.Text = "1X2";
            this.btn1X2.UseVisualStyleBackColor = true;
            this.btn1X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn2X2
            // 
            this.btn2X2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn2X2.Location = new System.Drawing.Point(72, 4);
            this.btn2X2.Name = "btn2X2";
            this.btn2X2.Size = new System.Drawing.Size(35, 26);
            this.btn2X2.TabIndex = 36;
            this.btn2X2.Text = "2X2";
            this.btn2X2.UseVisualStyleBackColor = true;
            this.btn2X2.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn2X3
            // 
            this.btn2X3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn2X3.Location = new System.Drawing.Point(108, 4);
            this.btn2X3.Name = "btn2X3";
            this.btn2X3.Size = new System.Drawing.Size(35, 26);
            this.btn2X3.TabIndex = 35;
            this.btn2X3.Text = "2X3";
            this.btn2X3.UseVisualStyleBackColor = true;
            this.btn2X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X3
            // 
            this.btn3X3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn3X3.Location = new System.Drawing.Point(144, 4);
            this.btn3X3.Name = "btn3X3";
            this.btn3X3.Size = new System.Drawing.Size(35, 26);
            this.btn3X3.TabIndex = 32;
            this.btn3X3.Text = "3X3";
            this.btn3X3.UseVisualStyleBackColor = true;
            this.btn3X3.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn3X4
            // 
            this.btn3X4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn3X4.Location = new System.Drawing.Point(180, 4);
            this.btn3X4.Name = "btn3X4";
            this.btn3X4.Size = new System.Drawing.Size(35, 26);
            this.btn3X4.TabIndex = 30;
            this.btn3X4.Text = "3X4";
            this.btn3X4.UseVisualStyleBackColor = true;
            this.btn3X4.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn4X4
            // 
            this.btn4X4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn4X4.Location = new System.Drawing.Point(216, 4);
            this.btn4X4.Name = "btn4X4";
            this.btn4X4.Size = new System.Drawing.Size(35, 26);
            this.btn4X4.TabIndex = 29;
            this.btn4X4.Text = "4X4";
            this.btn4X4.UseVisualStyleBackColor = true;
            this.btn4X4.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // btn4X5
            // 
            this.btn4X5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn4X5.Location = new System.Drawing.Point(252, 4);
            this.btn4X5.Name = "btn4X5";
            this.btn4X5.Size = new System.Drawing.Size(35, 26);
            this.btn4X5.TabIndex = 31;
            this.btn4X5.Text = "4X5";
            this.btn4X5.UseVisualStyleBackColor = true;
            this.btn4X5.Click += new System.EventHandler(this.btn1X1_Click);
            // 
            // pictureBoxTable1
            // 
            this.pictureBoxTable1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pictureBoxTable1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxTable1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxTable1.Imgs = null;
            this.pictureBoxTable1.Index = 0;
            this.pictureBoxTable1.Item = null;
            this.pictureBoxTable1.Location = new System.Drawing.Point(3, 123);
            this.pictureBoxTable1.Name = "pictureBoxTable1";
            this.pictureBoxTable1.SelectedIndex = ((System.Collections.Generic.List<int>)(resources.GetObject("pictureBoxTable1.SelectedIndex")));
            this.pictureBoxTable1.Size = new System.Drawing.Size(643, 728);
            this.pictureBoxTable1.TabIndex = 35;
            // 
            // ImagePrintForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(670, 682);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImagePrintForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "影像打印";
            this.Activated += new System.EventHandler(this.ImagePrintForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImagePrintForm_FormClosed);
            this.Load += new System.EventHandler(this.ImagePrintForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.cmsSizeConfig.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private PictureBoxTable pictureBoxTable2;
        private System.Windows.Forms.Button xxwhbtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox nametxt;
        private System.Windows.Forms.Label surgerydatalbl;
        private System.Windows.Forms.Label surgerynamelbl;
        private System.Windows.Forms.TextBox inpatientnotxt;
        private System.Windows.Forms.TextBox sextxt;
        private System.Windows.Forms.Label inpatientwardlbl;
        private System.Windows.Forms.Label inpatientnolbl;
        private System.Windows.Forms.Label birthlbl;
        private System.Windows.Forms.Label sexlbl;
        private System.Windows.Forms.Label namelbl;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip cmsSizeConfig;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.ComboBox wardcombo;
        private System.Windows.Forms.ComboBox surgerynamecombo;
        private System.Windows.Forms.Label agelbl;
        private System.Windows.Forms.TextBox agetxt;
        private System.Windows.Forms.TextBox birthtxt;
        private System.Windows.Forms.TextBox wardtxt;
        private System.Windows.Forms.TextBox surgerynametxt;
        private System.Windows.Forms.TextBox surgerydatetxt;
        public PictureBoxTable pictureBoxTable1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button ImgDelete;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button pagesetbtn;
        private System.Windows.Forms.Button Print;
        private System.Windows.Forms.Button QuickPrint;
        private System.Windows.Forms.Button printview;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button ImgBackbtn;
        private System.Windows.Forms.Button ImgForwardbtn;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnSizeConf;
        private System.Windows.Forms.Button btn1X1;
        private System.Windows.Forms.Button btn1X2;
        private System.Windows.Forms.Button btn2X2;
        private System.Windows.Forms.Button btn2X3;
        private System.Windows.Forms.Button btn3X3;
        private System.Windows.Forms.Button btn3X4;
        private System.Windows.Forms.Button btn4X4;
        private System.Windows.Forms.Button btn4X5;
    }
}
