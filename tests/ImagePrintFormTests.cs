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
    /// The print sheet, opened as PicItemControl's "打印" opens it: the images are in the static
    /// PicItemControl.PrintArray, the layout in the static printrow/printcol.
    /// </summary>
    public class ImagePrintFormTests
    {
        /// <summary>Opens the form on count images with the default 3x4 layout, runs test, closes it.</summary>
        private static List<string> WithForm(int count, Action<ImagePrintForm, PictureBoxTable> test, Action<Form> answer = null)
        {
            PicItemControl.PrintArray.Clear();
            PicItemControl.PrintArray.AddRange(Images(count));
            ImagePrintForm.printrow = 3;
            ImagePrintForm.printcol = 4;
            return Ui.Modal(() =>
            {
                using (var f = new ImagePrintForm())
                {
                    f.Show();
                    Application.DoEvents();
                    test(f, f.pictureBoxTable1);
                    f.Close();
                }
            }, answer);
        }

        /// <summary>Opens the button's tab first, as the user must (a hidden button does not click).</summary>
        private static void Click(Form f, string button)
        {
            var b = Field<Button>(f, button);
            Field<TabControl>(f, "tabControl1").SelectedTab = (TabPage)b.Parent;
            b.PerformClick();
        }

        /// <summary>The colours of the images in the table's list, as image numbers.</summary>
        private static int[] Order(PictureBoxTable t)
        {
            return t.Imgs.Select(i => Enumerable.Range(0, 30).First(n => Colour(n).ToArgb() == ((Bitmap)i).GetPixel(0, 0).ToArgb())).ToArray();
        }

        private static string Title(int count, int cells)
        {
            return "影像打印（已选择的打印影像：" + count + "张，当前界面可以打印" + cells + "张)";
        }

        private static void Yes(Form m)
        {
            m.DialogResult = DialogResult.Yes;
        }

        [Fact]
        public void LayoutButtonsSetGridAndTitle()
        {
            WithForm(5, (f, t) =>
            {
                Assert.Equal(Title(5, 12), f.Text);
                Click(f, "btn2X3");
                Assert.Equal(2, t.tableLayoutPanel1.RowCount);
                Assert.Equal(3, t.tableLayoutPanel1.ColumnCount);
                Assert.Equal(Title(5, 6), f.Text);
                Assert.Equal(Colour(4).ToArgb(), Pixel(t, 4).ToArgb());
            });
            // The layout is kept for the next sheet.
            Assert.Equal(2, ImagePrintForm.printrow);
            Assert.Equal(3, ImagePrintForm.printcol);
        }

        [Fact]
        public void DeleteRemovesTheSelectedImagesAfterYes()
        {
            var seen = WithForm(5, (f, t) =>
            {
                ClickCell(t, 1);
                ClickCell(t, 3);
                Click(f, "ImgDelete");
                Assert.Equal(new[] { 0, 2, 4 }, Order(t));
                Assert.Empty(t.SelectedIndex);
                Assert.Equal(Title(3, 12), f.Text);
                Assert.Equal(Colour(2).ToArgb(), Pixel(t, 1).ToArgb());
            }, Yes);
            Assert.Contains("是否确定要删除该影像吗", seen.Single());
        }

        [Fact]
        public void ForwardAndBackMoveTheSelectedImage()
        {
            WithForm(5, (f, t) =>
            {
                ClickCell(t, 2);
                Click(f, "ImgForwardbtn");
                Assert.Equal(new[] { 0, 2, 1, 3, 4 }, Order(t));
                Assert.Equal(new[] { 1 }, t.SelectedIndex);
                Assert.Equal(Colour(2).ToArgb(), Pixel(t, 1).ToArgb());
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
                // Nothing moves and the selection, which would point past the end, is dropped.
                ClickCell(t, 0);
                Click(f, "ImgForwardbtn");
                Assert.Empty(t.SelectedIndex);
                ClickCell(t, 4);
                Click(f, "ImgBackbtn");
                Assert.Empty(t.SelectedIndex);
                Click(f, "ImgBackbtn");
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Order(t));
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
            string surgery = Path.Combine(Application.StartupPath, "surgeryname.txt");
            string ward = Path.Combine(Application.StartupPath, "wardname.txt");
            File.WriteAllLines(surgery, new[] { "冠脉造影", "支架植入" });
            File.WriteAllLines(ward, new[] { "心内科" });
            WithForm(1, (f, t) =>
            {
                var surgeries = Field<ComboBox>(f, "surgerynamecombo");
                var wards = Field<ComboBox>(f, "wardcombo");
                Click(f, "xxwhbtn");
                Assert.Equal(new object[] { "冠脉造影", "支架植入" }, surgeries.Items.Cast<object>());
                Assert.Equal(new object[] { "心内科" }, wards.Items.Cast<object>());
                // Each drop-down reads the files again.
                File.WriteAllLines(surgery, new[] { "球囊扩张" });
                File.WriteAllLines(ward, new[] { "心外科", "急诊科" });
                Raise(wards, "OnDropDown", EventArgs.Empty);
                Assert.Equal(2, wards.Items.Count);
                Assert.Equal(2, surgeries.Items.Count);
                Raise(surgeries, "OnDropDown", EventArgs.Empty);
                Assert.Equal(new object[] { "球囊扩张" }, surgeries.Items.Cast<object>());
            });
        }

        private static string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        /// <summary>Waits (bounded) for a PDF that cups-pdf wrote after since, until its size stops changing.</summary>
        private static string WaitForPdf(DateTime since)
        {
            long last = -1;
            for (int i = 0; i < 150; i++)
            {
                Thread.Sleep(200);
                var pdf = Directory.Exists(PdfDir) ? new DirectoryInfo(PdfDir).GetFiles("*.pdf").FirstOrDefault(p => p.LastWriteTimeUtc >= since) : null;
                if (pdf != null && pdf.Length > 0 && pdf.Length == last)
                    return pdf.FullName;
                last = pdf == null ? -1 : pdf.Length;
            }
            throw new TimeoutException("no PDF in " + PdfDir);
        }

        /// <summary>Checks the PDF holds the three pictures PrintPage draws (title strip, fields, image grid), then deletes it.</summary>
        private static void AssertSheet(string pdf)
        {
            var p = Process.Start(new ProcessStartInfo("pdfimages", "-list \"" + pdf + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
            string list = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            File.Delete(pdf);
            Assert.Equal(3, list.Split('\n').Count(l => l.TrimStart().StartsWith("1 ")));
        }

        [Fact]
        public void PreviewDrawsTheSheet()
        {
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

        [Fact]
        public void PrintThroughTheDialogWritesAPdf()
        {
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            var seen = WithForm(6, (f, t) => Click(f, "Print"), m => m.DialogResult = DialogResult.OK);
            Assert.Single(seen);
            AssertSheet(WaitForPdf(since));
        }

        [Fact]
        public void QuickPrintWritesAPdfWithoutAsking()
        {
            DateTime since = DateTime.UtcNow.AddSeconds(-1);
            var seen = WithForm(6, (f, t) => Click(f, "QuickPrint"));
            Assert.Empty(seen);
            AssertSheet(WaitForPdf(since));
        }

        [Fact]
        public void PageSetupOpensItsDialog()
        {
            var seen = WithForm(1, (f, t) => Click(f, "pagesetbtn"));
            Assert.Single(seen);
        }

        [Fact]
        public void FormWithoutTheLayoutTab()
        {
            PicItemControl.PrintArray.Clear();
            PicItemControl.PrintArray.AddRange(Images(2));
            Ui.Run(() =>
            {
                using (var f = new ImagePrintForm(1))
                {
                    f.Show();
                    Application.DoEvents();
                    var tabs = Field<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text);
                    Assert.Equal(new[] { "打印设置", "编辑" }, tabs);
                    Assert.Equal(2, f.pictureBoxTable1.GetImageCount());
                    f.Close();
                }
            });
            Assert.Empty(PicItemControl.PrintArray);
        }

        [Fact]
        public void GetThumbnailFitsTheImageInTheBox()
        {
            var big = new Bitmap(80, 40);
            using (var g = Graphics.FromImage(big)) g.Clear(Color.Red);
            var small = new Bitmap(10, 20);
            using (var g = Graphics.FromImage(small)) g.Clear(Color.Red);
            using (var b = ImagePrintForm.GetThumbnail(big, 40, 40))
            using (var s = ImagePrintForm.GetThumbnail(small, 40, 40))
            {
                // 80x40 becomes 40x20, centred 10 px down; 10x20 keeps its size, centred.
                Assert.Equal(new Size(40, 40), b.Size);
                Assert.Equal(0, b.GetPixel(20, 5).A);
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(20, 20).ToArgb());
                Assert.Equal(0, b.GetPixel(20, 35).A);
                Assert.Equal(0, s.GetPixel(12, 20).A);
                Assert.Equal(Color.Red.ToArgb(), s.GetPixel(20, 20).ToArgb());
                Assert.Equal(0, s.GetPixel(20, 8).A);
            }
        }
    }
}
