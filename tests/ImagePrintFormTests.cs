/*
 * Drives ImagePrintForm through its buttons and checks the grid layout, the title, the image
 * order, the selection, the pick lists and the printed output. WithForm fills the static
 * PicItemControl.PrintArray and resets the static printrow/printcol to 3 by 4 before it builds the
 * form. The test body then runs on the shown form inside Ui.Modal, and the optional answer
 * callback handles the modal windows the body opens. Order reads each image's Tag as an int, and
 * the tests expect 0 to count-1 in the starting order. The print tests wait for the PDF that the
 * PDF printer writes under HOME/PDF and take its pictures apart with pdfimages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;
using static Jalvelor.Tests.SingleDicomFormTests;

namespace Jalvelor.Tests
{
    /// <summary>
    /// The print sheet, opened as PicItemControl's "打印" opens it: the images in the static
    /// PicItemControl.PrintArray, the layout in the static printrow/printcol.
    /// </summary>
    public class ImagePrintFormTests
    {
        /// <summary>
        /// The list returned is whatever Ui.Modal returns, and the tests read it as the texts of
        /// the modal windows that opened. For example, the delete test expects exactly one entry,
        /// holding the confirmation text. Both PrintArray and the layout are static, so every call
        /// sets them again. Without that, a test would see the images and grid left behind by the
        /// previous test.
        /// </summary>
        private static List<string> WithForm(int count, Action<ImagePrintForm, PictureBoxTable> test, Action<Form> answer = null)
        {
            // Clear comes before AddRange so the form gets exactly count images, whatever an
            // earlier test left in the shared list.
            PicItemControl.PrintArray.Clear();
            PicItemControl.PrintArray.AddRange(Images(count));
            // The layout buttons store their choice in these statics (LayoutButtonsSetGridAndTitle
            // checks 2x3 after its form has closed), so they are reset here. This is why every
            // title starts at 12 cells.
            ImagePrintForm.printrow = 3;
            ImagePrintForm.printcol = 4;
            return Ui.Modal(() =>
            {
                using (var f = new ImagePrintForm())
                {
                    f.Show();
                    // Lets the newly shown form handle its pending messages before the body reads
                    // its controls.
                    Application.DoEvents();
                    test(f, f.pictureBoxTable1);
                    f.Close();
                }
            }, answer);
        }

        /// <summary>Opens the button's tab first, as the user must (a hidden button does not click).</summary>
        private static void Click(Form f, string button)
        {
            // The cast below requires the button to sit directly on a TabPage. A button nested in
            // a panel would throw InvalidCastException here instead of clicking.
            var b = Field<Button>(f, button);
            Field<TabControl>(f, "tabControl1").SelectedTab = (TabPage)b.Parent;
            b.PerformClick();
        }

        /// <summary>
        /// For example, after cells 1 and 3 of five images are deleted, the remaining Tags read 0,
        /// 2, 4.
        /// </summary>
        private static int[] Order(PictureBoxTable t) => t.Imgs.Select(i => (int)i.Tag).ToArray();

        /// <summary>
        /// The first number is the images still on the sheet and the second is rows times columns.
        /// With 5 images in 3x4, both numbers are substituted as 5 and 12. The full-width opening
        /// bracket and the ASCII closing one must match the form's text exactly.
        /// </summary>
        private static string Title(int count, int cells) => "影像打印（已选择的打印影像：" + count + "张，当前界面可以打印" + cells + "张)";

        /// <summary>
        /// Setting DialogResult on a modal form ends it with that result, which answers the
        /// confirmation.
        /// </summary>
        private static void Yes(Form m) => m.DialogResult = DialogResult.Yes;

        [Fact]
        public void LayoutButtonsSetGridAndTitle()
        {
            // Five images on the starting 3x4 grid give 12 cells in the title. The 2x3 button
            // changes only the cell count to 6, and the image count stays at 5.
            WithForm(5, (f, t) =>
            {
                Assert.Equal(Title(5, 12), f.Text);
                Click(f, "btn2X3");
                Assert.Equal(new[] { 2, 3 }, new[] { t.tableLayoutPanel1.RowCount, t.tableLayoutPanel1.ColumnCount });
                Assert.Equal(Title(5, 6), f.Text);
                Shows(t, 4, 4);
            });
            // Kept for the next sheet.
            Assert.Equal(new[] { 2, 3 }, new[] { ImagePrintForm.printrow, ImagePrintForm.printcol });
        }

        [Fact]
        public void DeleteRemovesTheSelectedImagesAfterYes()
        {
            // Cells 1 and 3 are selected, so deleting removes images 1 and 3 and keeps the others
            // in their order. The selection is cleared and the title count drops to 3.
            var seen = WithForm(5, (f, t) =>
            {
                ClickCell(t, 1);
                ClickCell(t, 3);
                Click(f, "ImgDelete");
                Assert.Equal(new[] { 0, 2, 4 }, Order(t));
                Assert.Empty(t.SelectedIndex);
                Assert.Equal(Title(3, 12), f.Text);
                Shows(t, 1, 2);
            }, Yes);
            Assert.Contains("是否确定要删除该影像吗", seen.Single());
        }

        [Fact]
        public void ForwardAndBackMoveTheSelectedImage()
        {
            // Forward swaps the selected image with the one before it, and the selection follows
            // it: 0,1,2,3,4 becomes 0,2,1,3,4 with index 1 selected. The first Back moves it from
            // 1 to 2, giving 0,1,2,3,4 again. The second Back moves it to 3, giving 0,1,3,2,4 with
            // index 3 selected.
            WithForm(5, (f, t) =>
            {
                ClickCell(t, 2);
                Click(f, "ImgForwardbtn");
                Assert.Equal(new[] { 0, 2, 1, 3, 4 }, Order(t));
                Assert.Equal(new[] { 1 }, t.SelectedIndex);
                Shows(t, 1, 2);
                Click(f, "ImgBackbtn");
                Click(f, "ImgBackbtn");
                Assert.Equal(new[] { 0, 1, 3, 2, 4 }, Order(t));
                Assert.Equal(new[] { 3 }, t.SelectedIndex);
            });
        }

        [Fact]
        public void FirstAndLastImagesStayAtTheEnds()
        {
            WithForm(5, (f, t) =>
            {
                // Nothing moves, and the selection, which would point past the end, is dropped.
                ClickCell(t, 0);
                Click(f, "ImgForwardbtn");
                Assert.Empty(t.SelectedIndex);
                ClickCell(t, 4);
                Click(f, "ImgBackbtn");
                Assert.Empty(t.SelectedIndex);
                // With nothing selected, Back leaves the order as it is.
                Click(f, "ImgBackbtn");
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Order(t));
                // Selecting both ends and deleting after the Yes answer leaves the middle three
                // images, 1, 2 and 3.
                ClickCell(t, 0);
                ClickCell(t, 4);
                Click(f, "ImgDelete");
                Assert.Equal(new[] { 1, 2, 3 }, Order(t));
                // A click past the last image selects nothing.
                ClickCell(t, 3);
                Assert.Empty(t.SelectedIndex);
            }, Yes);
        }

        [Fact]
        public void InfoMaintenanceAndDropDownsReadTheListFiles()
        {
            // The form reads these lists from the program's own folder, so the test writes them
            // there and deletes them in finally.
            string surgery = Path.Combine(Application.StartupPath, "surgeryname.txt");
            string ward = Path.Combine(Application.StartupPath, "wardname.txt");
            File.WriteAllLines(surgery, new[] { "冠脉造影", "支架植入" });
            File.WriteAllLines(ward, new[] { "心内科" });
            try
            {
                WithForm(1, (f, t) =>
                {
                    var surgeries = Field<ComboBox>(f, "surgerynamecombo");
                    var wards = Field<ComboBox>(f, "wardcombo");
                    Func<ComboBox, string> items = c => string.Join(",", c.Items.Cast<string>());
                    // This button fills both drop-downs from the two files.
                    Click(f, "xxwhbtn");
                    Assert.Equal(new[] { "冠脉造影,支架植入", "心内科" }, new[] { items(surgeries), items(wards) });
                    // Each drop-down reads the files again; the surgery one reads both.
                    File.WriteAllLines(surgery, new[] { "球囊扩张" });
                    File.WriteAllLines(ward, new[] { "心外科", "急诊科" });
                    Raise(wards, "OnDropDown", EventArgs.Empty);
                    // The ward drop-down reloaded only the ward list, so the surgeries still show
                    // the two entries from the first read.
                    Assert.Equal(new[] { "冠脉造影,支架植入", "心外科,急诊科" }, new[] { items(surgeries), items(wards) });
                    File.WriteAllLines(ward, new[] { "急诊科" });
                    Raise(surgeries, "OnDropDown", EventArgs.Empty);
                    // Opening the surgery drop-down reloads both lists, so the ward list also
                    // picks up the one-line file written just before.
                    Assert.Equal(new[] { "球囊扩张", "急诊科" }, new[] { items(surgeries), items(wards) });
                });
            }
            finally
            {
                // Under dotnet test the program's folder is the test host's.
                File.Delete(surgery);
                File.Delete(ward);
            }
        }

        [Fact]
        public void HeaderUnderlinesTheName()
        {
            WithForm(1, (f, t) =>
            {
                // panel2 as PrintPage captures it.
                var panel = Field<Panel>(f, "panel2");
                var name = Field<TextBox>(f, "nametxt");
                // Bottom is the first row below the text box, so the pixel checked lies just under
                // the middle of the name field. It is read in panel2 coordinates, which holds only
                // while nametxt sits directly on panel2.
                using (var bmp = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(bmp, new Rectangle(Point.Empty, panel.Size));
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(name.Left + name.Width / 2, name.Bottom).ToArgb());
                }
            });
        }

        [Fact]
        public void PreviewDrawsTheSheet()
        {
            // A handler added before the preview counts PrintPage calls. The answer pumps messages
            // for at most 100 × 20 ms (2 s) until a page has been drawn, then closes the preview
            // window. Four images fit the 12 cells, so exactly one page is expected.
            int pages = 0;
            var seen = WithForm(4, (f, t) =>
            {
                Field<PrintDocument>(f, "printDocument1").PrintPage += (s, e) => pages++;
                Field<ComboBox>(f, "wardcombo").Text = "心内科";
                Click(f, "printview");
                // The fields print as plain text: the combo's text goes to the borderless box.
                Assert.Equal("心内科", Field<TextBox>(f, "wardtxt").Text);
            }, m =>
            {
                for (int i = 0; i < 100 && pages == 0; i++) { Application.DoEvents(); Thread.Sleep(20); }
                m.Close();
            });
            Assert.Single(seen);
            Assert.Equal(1, pages);
        }

        /// <summary>
        /// The PDF printer's output folder under the user's home directory; AssertPrinted looks
        /// here for new files.
        /// </summary>
        private static readonly string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        /// <summary>
        /// Waits (bounded) for the PDF cups-pdf writes, checks it holds the three pictures
        /// PrintPage draws (title strip, fields, image grid), deletes it and returns the two strips.
        /// </summary>
        private static Bitmap[] AssertPrinted(DateTime since, int pictures = 3)
        {
            // The loop ends once a PDF newer than since exists, is not empty, and has the same
            // length as on the previous pass, meaning it stopped growing over 200 ms. It makes at
            // most 150 passes, about 30 s.
            FileInfo pdf = null;
            long last = -1;
            for (int i = 0; i < 150 && (pdf == null || pdf.Length == 0 || pdf.Length != last); i++)
            {
                // The old length is taken before the folder is read again, because each FileInfo
                // from GetFiles holds the length as it was when listed.
                last = pdf == null ? -1 : pdf.Length;
                Thread.Sleep(200);
                pdf = Directory.Exists(PdfDir) ? new DirectoryInfo(PdfDir).GetFiles("*.pdf").FirstOrDefault(p => p.LastWriteTimeUtc >= since) : null;
            }
            Assert.NotNull(pdf);
            var run = Process.Start(new ProcessStartInfo("pdfimages", "-list \"" + pdf.FullName + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
            string list = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            string dir = TestData.NewDir();
            // Extracts only page 1 as PNGs named x-000.png, x-001.png and so on, in page order.
            // The first two are the strips returned to the caller.
            Process.Start(new ProcessStartInfo("pdfimages", "-l 1 -png \"" + pdf.FullName + "\" \"" + Path.Combine(dir, "x") + "\"") { UseShellExecute = false }).WaitForExit();
            // The PDF is deleted before asserting, so a later test whose since window overlaps
            // cannot pick up this file.
            pdf.Delete();
            Assert.Equal(pictures, list.Split('\n').Count(l => l.TrimStart().StartsWith("1 ")));
            return new[] { new Bitmap(Path.Combine(dir, "x-000.png")), new Bitmap(Path.Combine(dir, "x-001.png")) };
        }

        private static bool Inked(Bitmap strip, Rectangle r, Func<Color, bool> ink)
        {
            // Clipping keeps GetPixel inside the bitmap. If the rectangle lies wholly outside, its
            // width and height become 0, no pixel is checked, and the result is false.
            r.Intersect(new Rectangle(Point.Empty, strip.Size));
            return Enumerable.Range(r.Left, r.Width).Any(x => Enumerable.Range(r.Top, r.Height).Any(y => ink(strip.GetPixel(x, y))));
        }

        [Fact]
        public void PrintThroughTheDialogWritesAPdf()
        {
            // Going back one second lets a PDF stamped in the same second still pass the >= filter
            // in AssertPrinted.
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            // The only modal window expected is the print dialog, and answering OK prints.
            var seen = WithForm(6, (f, t) => Click(f, "Print"), m => m.DialogResult = DialogResult.OK);
            Assert.Single(seen);
            AssertPrinted(since);
        }

        [Fact]
        public void QuickPrintWritesAPdfWithoutAsking()
        {
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            Rectangle title = Rectangle.Empty, name = Rectangle.Empty, caption = Rectangle.Empty;
            // Assert.Empty shows that quick print opens no window at all.
            Assert.Empty(WithForm(6, (f, t) =>
            {
                Field<TextBox>(f, "nametxt").Text = "张三";
                // Where the title, the name and a caption lie in their strips.
                title = Field<Label>(f, "label9").Bounds;
                // label9's bounds are relative to panel3, so panel3's location is added to place
                // the title in the first strip. The name and caption bounds are used as they are,
                // in their parent's coordinates.
                title.Offset(Field<Panel>(f, "panel3").Location);
                name = Field<TextBox>(f, "nametxt").Bounds;
                caption = Field<Label>(f, "sexlbl").Bounds;
                Click(f, "QuickPrint");
            }));
            Bitmap[] strips = AssertPrinted(since);
            // The strips carry their child controls: white title on dark blue, dark text.
            Assert.True(Inked(strips[0], title, c => c.GetBrightness() > 0.9) && Inked(strips[0], title, c => c.R < 50 && c.B > 100));
            Assert.True(Inked(strips[1], name, c => c.GetBrightness() < 0.3) && Inked(strips[1], caption, c => c.GetBrightness() < 0.3));
        }

        [Fact]
        public void QuickPrintWithNoImagesPrintsTheStripsAlone()
        {
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            // With no images, the page holds only the two strips, so AssertPrinted expects two
            // pictures instead of three.
            Assert.Empty(WithForm(0, (f, t) => Click(f, "QuickPrint")));
            AssertPrinted(since, 2);
        }

        [Fact]
        public void PageSetupOpensItsDialog()
        {
            // Exactly one modal window opens for the page setup button.
            Assert.Single(WithForm(1, (f, t) => Click(f, "pagesetbtn")));
        }

        [Fact]
        public void FormWithoutTheLayoutTab()
        {
            PicItemControl.PrintArray.Clear();
            PicItemControl.PrintArray.AddRange(Images(2));
            Ui.Run(() =>
            {
                // The constructor taking an argument builds the form with only the two tabs
                // checked below.
                using (var f = new ImagePrintForm(1))
                {
                    f.Show();
                    Application.DoEvents();
                    Assert.Equal(new[] { "打印设置", "编辑" }, Field<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
                    Shows(f.pictureBoxTable1, 1, 1);
                    f.Close();
                }
            });
            // PrintArray is empty once this form has been shown and closed, unlike the sheets
            // opened through WithForm.
            Assert.Empty(PicItemControl.PrintArray);
        }

        [Fact]
        public void GetThumbnailFitsTheImageInTheBox()
        {
            // Builds a solid red bitmap of the given size, so transparent (alpha 0) pixels in a
            // thumbnail mark where no image was drawn.
            Func<int, int, Bitmap> red = (w, h) => { var b = new Bitmap(w, h); using (var g = Graphics.FromImage(b)) g.Clear(Color.Red); return b; };
            // 80x40 becomes 40x20, centred 10 px down; 10x20 keeps its size, centred.
            using (var b = ImagePrintForm.GetThumbnail(red(80, 40), 40, 40))
            using (var s = ImagePrintForm.GetThumbnail(red(10, 20), 40, 40))
            {
                Assert.Equal(new Size(40, 40), b.Size);
                // 80x40 is halved to 40x20 and placed at y = (40-20)/2 = 10, covering rows 10 to
                // 29. Row 5 is transparent, row 20 is red, and row 35 is transparent again.
                Assert.Equal(new[] { 0, 255, 0 }, new int[] { b.GetPixel(20, 5).A, b.GetPixel(20, 20).R, b.GetPixel(20, 35).A });
                // 10x20 is not enlarged and sits at x = 15 and y = 10, covering columns 15 to 24
                // and rows 10 to 29. (12,20) lies left of it, (20,8) lies above it, and (20,20) is
                // inside.
                Assert.Equal(new[] { 0, 255, 0 }, new int[] { s.GetPixel(12, 20).A, s.GetPixel(20, 20).R, s.GetPixel(20, 8).A });
            }
        }
    }
}
