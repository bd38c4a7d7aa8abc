/*
 * Lets the user lay out chosen images in a rows-by-columns grid under a patient header and then
 * print, preview or set up the page. Load and Activated rebind the grid to
 * PicItemControl.PrintArray, bring back the editable combo boxes and refresh the title. Every
 * print path first calls printkongjianset so the header fields render as plain text.
 * printDocument1_PrintPage then snapshots the logo strip, the patient strip and the image grid
 * into bitmaps and stacks them down the page. The static printrow and printcol drive both the
 * on-screen grid and the printed size, and FormClosed empties both image lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public partial class ImagePrintForm : Form
    {
        /// <summary>
        /// Paths of the one-entry-per-line text files behind the combo lists. They stay empty until
        /// a drop-down or xxwhbtn handler sets them, and surgerynamejiazai and wardnamejiazai need
        /// them set first.
        /// </summary>
        public static string surgerynamefilepath = "";
        public static string wardnamefilepath = "";

        /// <summary>
        /// Only written here, where both are reset to zero when the form closes.
        /// </summary>
        public static int printimagenumber = 0;
        public static int printformopen = 0;

        /// <summary>
        /// Static, so the last layout picked survives closing and reopening the form; 3 rows by 4
        /// columns gives 12 cells.
        /// </summary>
        public static int printrow = 3; //打印页，行数
        public static int printcol = 4; //打印页，列数


        private PicItemControl picct;

        private List<Image> _imgs;
        private DicomListItem _item;

        /// <summary>
        /// OriginAtMargins puts the page origin at the margin corner, which is why PrintPage uses
        /// negative offsets to reach back over the margin. EnableMetric lets the page setup dialog
        /// show margins in millimetres.
        /// </summary>
        public ImagePrintForm()
        {
            InitializeComponent();
            printDocument1.OriginAtMargins = true;
            pageSetupDialog1.EnableMetric = true;
        }
        /// <summary>
        /// Same setup as the default constructor, but it drops the third tab page, so the grid size
        /// buttons are not offered.
        /// </summary>
        public ImagePrintForm(int dd)
        {
            InitializeComponent();
            tabControl1.TabPages.RemoveAt(2);//去掉图像排列功能
            printDocument1.OriginAtMargins = true;
            pageSetupDialog1.EnableMetric = true;
        }
        /// <summary>
        /// Prints with the current settings of printDocument1 without showing any dialog.
        /// </summary>
        private void QuickPrint_Click(object sender, EventArgs e)
        {
            printkongjianset();//把打印字段的文本框变为标签
            printDocument1.Print();//快捷打印
        }

        private void Print_Click(object sender, EventArgs e)
        {
            // printkongjianset only runs when the dialog is confirmed, so cancelling leaves the
            // combo boxes in place.
            if (this.printDialog1.ShowDialog() == DialogResult.OK)
            {
                printkongjianset();//把打印字段的文本框变为标签
                printDocument1.Print();
            }

        }

        private void printview_Click(object sender, EventArgs e)
        {
            printkongjianset();//把打印字段的文本框变为标签
            // The preview renders through the same PrintPage handler, so it shows what Print would
            // send.
            printPreviewDialog1.ShowDialog();

        }

        private void pagesetbtn_Click(object sender, EventArgs e)
        {
            pageSetupDialog1.ShowDialog();
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // PageBounds covers the whole sheet, so each strip is scaled to the full paper width
            // rather than to the area inside the margins.
            int paperWidth = e.PageBounds.Width;
            int paperHeight = e.PageBounds.Height;
            // Header strip: panel4 is captured at screen size and stretched to the paper width.
            // For example, paper 827 wide and a 660x53 panel give s of about 1.253, so the strip
            // is drawn 797 wide and 66 high.
            Bitmap bm = new Bitmap(panel4.Width, panel4.Height);
            int width03, height03;
            panel4.DrawToBitmap(bm, new Rectangle(0, 0, panel4.Width, panel4.Height));
            DrawChildControls(panel4, bm, Point.Empty);
            double s = ((double)paperWidth) / panel4.Width;
            width03 = paperWidth - 30;
            height03 = (int)(panel4.Height * s);
            // The negative offsets pull the image back over the margin, because the origin sits at
            // the margin corner.
            e.Graphics.DrawImage(bm, -80, -45, width03, height03);
            bm.Dispose();

            Bitmap bm2 = new Bitmap(panel2.Width, panel2.Height);
            panel2.DrawToBitmap(bm2, new Rectangle(0, 0, panel2.Width, panel2.Height));
            DrawChildControls(panel2, bm2, Point.Empty);
            double s2 = ((double)paperWidth) / panel2.Width;
            int width04 = paperWidth - 30;
            int height04 = (int)(panel2.Height * s2);
            // The patient strip is drawn below the header, starting 20 units above the header's
            // bottom edge.
            e.Graphics.DrawImage(bm2, -80, -20 + height03, width04, height04);
            bm2.Dispose();



            // The captured grid is square in cells. A 3x4 layout gives len 4, so the table is
            // sized as 4x4 cells.
            int len = Math.Max(printcol, printrow);


            // With no image in Imgs the sheet has the two strips alone. Otherwise the first
            // image's size sets the cell size for the whole printed grid.
            if (pictureBoxTable1.Imgs.Count == 0)
                return;
            // Cell size comes from the first image alone. A 400x300 image gives (390*0.93) = 362
            // wide and 290 high, so with len 4 the bitmap is 1448x1160.
            int pictureBoxWidth = (int)((pictureBoxTable1.Imgs[0].Width - 10) * 0.93);//获取图片宽度
            int pictureBoxHeight = pictureBoxTable1.Imgs[0].Height - 10;//（此处手动调节，自己需要的高度，大约即可）,pictureBoxTable1.Imgs[0].Height为图片高度；


            // Dock has to be off so that Width and Height can be set to the bitmap size; it is set
            // back to Fill at the end of the handler.
            pictureBoxTable1.tableLayoutPanel1.Dock = DockStyle.None;

            Bitmap bmp = new Bitmap(pictureBoxWidth * len, pictureBoxHeight * len, PixelFormat.Format32bppRgb);

            pictureBoxTable1.tableLayoutPanel1.Width = pictureBoxWidth * len;
            pictureBoxTable1.tableLayoutPanel1.Height = pictureBoxHeight * len;
            pictureBoxTable1.tableLayoutPanel1.DrawToBitmap(bmp, new Rectangle(0, 0, pictureBoxTable1.tableLayoutPanel1.Width, pictureBoxTable1.tableLayoutPanel1.Height));

            Graphics bmpGraph = Graphics.FromImage(bmp);


            bmpGraph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            bmpGraph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            bmpGraph.Dispose();


            // x is the smaller of the height ratio and the width ratio. The grid therefore fits
            // both the paper width and the space left below the two strips, and keeps its aspect
            // ratio.
            double x = Math.Min((paperHeight - height04 - height03) / (double)bmp.Height, paperWidth / (double)bmp.Width);
            int width05 = (int)(bmp.Width * x) - 30;
            int height05 = (int)(bmp.Height * x);
            // Drawn starting 10 units above the bottom of the patient strip.
            e.Graphics.DrawImage(bmp, -82, height04 + height03 - 10, width05, height05);
            bmp.Dispose();

            pictureBoxTable1.tableLayoutPanel1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 把子控件（及其子控件）画到截图中各自的位置：Mono的DrawToBitmap只画控件本身
        /// </summary>
        private static void DrawChildControls(Control parent, Bitmap bm, Point origin)
        {
            // Index 0 is the front of the z-order, so walking from the last control to the first
            // paints back to front and the topmost control ends up on top. Each rectangle adds the
            // child's Left and Top to the parent's origin, so nested controls land at their
            // absolute spot in the snapshot.
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control c = parent.Controls[i];
                if (!c.Visible) continue;
                Rectangle r = new Rectangle(origin.X + c.Left, origin.Y + c.Top, c.Width, c.Height);
                c.DrawToBitmap(bm, r);
                DrawChildControls(c, bm, r.Location);
            }
        }

        /// <summary>
        /// Click handler shared by all eight grid buttons. The layout comes from the button name:
        /// btn3X4 becomes "3X4", which splits on X into row 3 and column 4. If either part fails to
        /// parse, the layout is kept but the title is still refreshed.
        /// </summary>
        public void btn1X1_Click(object sender, EventArgs e)
        {
            Button bt = sender as Button;
            string name = bt.Name;
            string key = name.Substring(3);//去掉btn
            string[] keys = key.Split('X');

            if (keys.Length > 1)
            {
                int row, col;
                if (int.TryParse(keys[0], out row) && int.TryParse(keys[1], out col))
                {
                    printcol = col;
                    printrow = row;
                    pictureBoxTable1.SetCells(row, col);
                }
            }

            // The title shows the number of selected images and the grid capacity; for example, a
            // 3x4 layout can print 12.
            var shuliang = printcol * printrow;
            this.Text = "影像打印（已选择的打印影像：" + pictureBoxTable1.Imgs.Count + "张，当前界面可以打印" + shuliang + "张)";




        }
        /// <summary>
        /// Fits b inside a destWidth by destHeight canvas, keeping its aspect ratio and never
        /// enlarging it, and centres it on a transparent background. Example: 800x600 into 200x200
        /// compares 160000 with 120000, so it becomes 200x150 drawn at (0,25), while a 100x50
        /// source stays 100x50 at (50,75). The source bitmap is disposed here, so the caller must
        /// not use it afterwards.
        /// </summary>
        public static Bitmap GetThumbnail(Bitmap b, int destHeight, int destWidth)
        {
            System.Drawing.Image imgSource = b;
            int sW = 0, sH = 0;
            // 按比例缩放
            int sWidth = imgSource.Width;
            int sHeight = imgSource.Height;
            if (sHeight > destHeight || sWidth > destWidth)
            {
                if ((sWidth * destHeight) > (sHeight * destWidth))
                {
                    sW = destWidth;
                    sH = (destWidth * sHeight) / sWidth;
                }
                else
                {
                    sH = destHeight;
                    sW = (sWidth * destHeight) / sHeight;
                }
            }
            else
            {
                sW = sWidth;
                sH = sHeight;
            }

            Bitmap outBmp = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(outBmp);
            g.Clear(Color.Transparent);

            // 设置画布的描绘质量         
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgSource, new Rectangle((destWidth - sW) / 2, (destHeight - sH) / 2, sW, sH), 0, 0, imgSource.Width, imgSource.Height, GraphicsUnit.Pixel);
            g.Dispose();
            imgSource.Dispose();
            return outBmp;

        }

        /// <summary>
        /// Same refresh as ImagePrintForm_Activated; the title counts Imgs only after it has been
        /// bound to PrintArray.
        /// </summary>
        private void ImagePrintForm_Load(object sender, EventArgs e)
        {
            kongjianhuifu();
            pictureBoxTable1.SetCells(printrow, printcol);
            pictureBoxTable1.Imgs = PicItemControl.PrintArray;

            var shuliang = printcol * printrow;
            this.Text = "影像打印（已选择的打印影像：" + pictureBoxTable1.Imgs.Count + "张，当前界面可以打印" + shuliang + "张)";
        }

        private void panel2_Paint_1(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawLine(Pens.Red, new Point(nametxt.Left, nametxt.Top + nametxt.Height), new Point(nametxt.Left + nametxt.Width, nametxt.Top + nametxt.Height));
        }

        /// <summary>
        /// Clears both the grid's list and the shared PicItemControl.PrintArray, so the next
        /// opening starts with no images.
        /// </summary>
        private void ImagePrintForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            printformopen = 0;
            printimagenumber = 0;
            pictureBoxTable1.Imgs.Clear();
            PicItemControl.PrintArray.Clear();
        }
        /// <summary>
        /// Runs each time the form becomes active, for example after a print or preview dialog
        /// closes. This brings back the combo boxes hidden by printkongjianset and shows images
        /// added to PrintArray in the meantime.
        /// </summary>
        private void ImagePrintForm_Activated(object sender, EventArgs e)
        {
            kongjianhuifu();
            pictureBoxTable1.SetCells(printrow, printcol);
            pictureBoxTable1.Imgs = PicItemControl.PrintArray;

            var shuliang = printcol * printrow;
            this.Text = "影像打印（已选择的打印影像：" + pictureBoxTable1.Imgs.Count + "张，当前界面可以打印" + shuliang + "张)";
        }

        #region 选择图片排版方式

        /// <summary>
        /// Rebuilds the context menu on every click and opens it at the mouse position on the
        /// button; the settings entry is added last.
        /// </summary>
        private void btnSizeConf_MouseClick(object sender, MouseEventArgs e)
        {
            List<Size> sizes = new List<Size>();//图像格式导入
            cmsSizeConfig.Items.Clear();
            for (int i = 0; i < sizes.Count; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Name = string.Format("{0}X{1}", sizes[i].Height, sizes[i].Width);
                item.Size = new Size(152, 22);
                item.Text = string.Format("{0}X{1}", sizes[i].Height, sizes[i].Width);
                item.Click += ToolStripMenuItem_Click;
                cmsSizeConfig.Items.Add(item);
            }
            ToolStripMenuItem configItem = new ToolStripMenuItem();
            configItem.Name = "sizeConfig";
            configItem.Size = new Size(152, 22);
            configItem.Text = "设置";
            configItem.Click += ToolStripMenuItemConfig_Click;
            cmsSizeConfig.Items.Add(configItem);
            cmsSizeConfig.Show(btnSizeConf, e.X, e.Y);
        }

        /// <summary>
        /// Menu item names use the "rowsXcols" form, so "2X3" gives 2 rows and 3 columns. Unlike
        /// the grid buttons, this changes only the displayed cells and leaves printrow, printcol
        /// and the title as they were.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem item = sender as ToolStripDropDownItem;
            string name = item.Name;
            string[] keys = name.Split('X');

            if (keys.Length > 1)
            {
                int row, col;

                if (int.TryParse(keys[0], out row) && int.TryParse(keys[1], out col))
                {
                    pictureBoxTable1.SetCells(row, col);
                }
            }
        }

        private void ToolStripMenuItemConfig_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region 文本框配置
        /// <summary>
        /// Replaces the items with one entry per line of the file. File.OpenText throws if the path
        /// is empty or the file is missing, so the callers create the file first.
        /// </summary>
        public void surgerynamejiazai() //手术名称加载
        {
            surgerynamecombo.Items.Clear();
            StreamReader sr = File.OpenText(surgerynamefilepath);
            string line = "";
            while ((line = sr.ReadLine()) != null)
            {
                surgerynamecombo.Items.Add(line);
            }
            sr.Close();
        }
        public void wardnamejiazai()  //科室加载
        {
            wardcombo.Items.Clear();
            StreamReader sr = File.OpenText(wardnamefilepath);
            string line = "";
            while ((line = sr.ReadLine()) != null)
            {
                wardcombo.Items.Add(line);
            }
            sr.Close();
        }
        /// <summary>
        /// Both files live in the application startup folder. They are created empty when missing,
        /// which leaves the lists empty rather than failing.
        /// </summary>
        private void xxwhbtn_Click(object sender, EventArgs e) //信息维护
        {
            string startupPath = System.Windows.Forms.Application.StartupPath;
            surgerynamefilepath = startupPath + @"\surgeryname.txt";

            wardnamefilepath = startupPath + @"\wardname.txt";
            if (!File.Exists(surgerynamefilepath))
            {
                FileStream fileStream = new FileStream(surgerynamefilepath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Close();
            }
            if (!File.Exists(wardnamefilepath))
            {
                FileStream fileStream = new FileStream(wardnamefilepath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Close();
            }

            surgerynamejiazai();
            wardnamejiazai();


        }

        /// <summary>
        /// Reloads both lists on every drop-down, so edits made to the text files appear without a
        /// restart.
        /// </summary>
        private void surgerynamecombo_DropDown(object sender, EventArgs e)
        {

            string startupPath = System.Windows.Forms.Application.StartupPath;
            surgerynamefilepath = startupPath + @"\surgeryname.txt";

            wardnamefilepath = startupPath + @"\wardname.txt";
            if (!File.Exists(surgerynamefilepath))
            {
                FileStream fileStream = new FileStream(surgerynamefilepath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Close();
            }
            if (!File.Exists(wardnamefilepath))
            {
                FileStream fileStream = new FileStream(wardnamefilepath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Close();
            }

            surgerynamejiazai();
            wardnamejiazai();
        }

        private void wardcombo_DropDown(object sender, EventArgs e) //科室加载
        {
            string startupPath = System.Windows.Forms.Application.StartupPath;

            wardnamefilepath = startupPath + @"\wardname.txt";


            if (!File.Exists(wardnamefilepath))
            {
                FileStream fileStream = new FileStream(wardnamefilepath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Close();
            }

            wardnamejiazai();
        }
        /// <summary>
        /// Editing state: the combo boxes are shown in place of the text boxes at the same
        /// positions.
        /// </summary>
        private void visiblechange_comboxtrue() //图片多余的参数true
        {

            wardtxt.Visible = false;
            wardcombo.Visible = true;
            surgerynametxt.Visible = false;
            surgerynamecombo.Visible = true;

        }
        private void visiblechange_comboxfalse() //图片多余的参数false
        {


            wardcombo.Visible = false;
            wardtxt.Visible = true;
            surgerynamecombo.Visible = false;
            surgerynametxt.Visible = true;
        }

        /// <summary>
        /// Print state: borders are removed, the chosen combo text is copied into the text boxes,
        /// and those text boxes are shown instead of the combos, so the captured header reads as
        /// plain text. kongjianhuifu undoes the swap.
        /// </summary>
        private void printkongjianset()  //把打印字段的文本框变为标签
        {
            nametxt.BorderStyle = BorderStyle.None;
            sextxt.BorderStyle = BorderStyle.None;
            agetxt.BorderStyle = BorderStyle.None;
            inpatientnotxt.BorderStyle = BorderStyle.None;
            birthtxt.BorderStyle = BorderStyle.None;
            surgerydatetxt.BorderStyle = BorderStyle.None;
            wardtxt.BorderStyle = BorderStyle.None;
            surgerynametxt.BorderStyle = BorderStyle.None;



            wardtxt.Text = wardcombo.Text;
            surgerynametxt.Text = surgerynamecombo.Text;
            visiblechange_comboxfalse();
        }

        private void kongjianhuifu() //多余参数
        {
            visiblechange_comboxtrue();
        }

        private void ImgDelete_Click_1(object sender, EventArgs e)
        {
            // Nothing happens unless at least one image is selected.
            if (pictureBoxTable1.SelectedIndex.Count == 0)
            {
            }
            else
            {
                // After deletion the selection is replaced by a new empty list before the grid is
                // redrawn and the title count refreshed.
                if (MessageBox.Show(this, "是否确定要删除该影像吗", "删除影像", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                pictureBoxTable1.DeleteImages();
                List<int> list = new List<int>();
                pictureBoxTable1.SelectedIndex = list;
                pictureBoxTable1.UpdateItems();
                var shuliang = printcol * printrow;
                this.Text = "影像打印（已选择的打印影像：" + pictureBoxTable1.Imgs.Count + "张，当前界面可以打印" + shuliang + "张)";

            }
        }

        private void ImgForwardbtn_Click(object sender, EventArgs e)
        {
            if (pictureBoxTable1.SelectedIndex.Count == 0)
            {

            }
            else
            {
                // After the move, the first selected index is read and the selection is rebuilt to
                // hold only that index minus one, so the highlight follows the moved image: 5
                // becomes 4. Any other selected indices are dropped.
                pictureBoxTable1.ForwardImages();
                var yuanshiweizhi = pictureBoxTable1.SelectedIndex[0];

                List<int> list = new List<int>();
                pictureBoxTable1.SelectedIndex = list;//清空selectindex的数据

                pictureBoxTable1.SelectedIndex.Insert(0, yuanshiweizhi - 1);

                pictureBoxTable1.UpdateItems();

            }
        }

        private void ImgBackbtn_Click(object sender, EventArgs e)
        {
            if (pictureBoxTable1.SelectedIndex.Count == 0)
            {

            }
            else
            {
                // Mirror of ImgForwardbtn_Click: the only remaining selection becomes the old
                // first index plus one, so 5 becomes 6.
                pictureBoxTable1.BackImages();
                var yuanshiweizhi = pictureBoxTable1.SelectedIndex[0];

                List<int> list = new List<int>();
                pictureBoxTable1.SelectedIndex = list;//清空selectindex的数据

                pictureBoxTable1.SelectedIndex.Insert(0, yuanshiweizhi + 1);

                pictureBoxTable1.UpdateItems();

            }
        }




        #endregion

        private void ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {

        }
    }
}
