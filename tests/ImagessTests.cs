/*
 * Tests Imagess, which reads ImageProcess.xml from the current directory into one tab of images
 * per group and writes images and XML back on save. Folder builds that XML over generated JPEGs
 * whose widths identify them, so Widths reads the order of a tab back as widths. With and Save
 * make the folder the process's current directory for as long as the form lives, and restore it in
 * finally. Find, Raise and Written are internal and shared with MainFileTests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    public class ImagessTests
    {
        /// <summary>
        /// A working folder whose ImageProcess.xml has three coronary images (10, 11, 12 wide)
        /// and, for each "LESION-OPERATION", one image 20, 21, ... wide.
        /// </summary>
        private static string Folder(params string[] operations)
        {
            // Each image is 8 px high and as wide as its number. The XML refers to it by full
            // path.
            string dir = TestData.NewDir();
            Func<int, string> jpg = w =>
            {
                string name = Path.Combine(dir, "src" + w + ".jpg");
                using (var bmp = new Bitmap(w, 8)) bmp.Save(name, ImageFormat.Jpeg);
                return "<Image ImageFile=\"" + name + "\"/>";
            };
            // An empty DSAVideo element followed by the Coronary group; the lesion groups are
            // appended after it.
            string xml = "<body><DSAVideo/><Coronary>" + jpg(10) + jpg(11) + jpg(12) + "</Coronary>";
            for (int i = 0; i < operations.Length; i++)
            {
                // The split is at the last dash, so a lesion name may contain dashes. For example,
                // "L-1-PCI" gives lesion "L-1" and operation "PCI".
                int dash = operations[i].LastIndexOf('-');
                xml += "<Lesion LesionName=\"" + operations[i].Substring(0, dash) + "\"><Operation OperationName=\""
                    + operations[i].Substring(dash + 1) + "\">" + jpg(20 + i) + "</Operation></Lesion>";
            }
            File.WriteAllText(Path.Combine(dir, "ImageProcess.xml"), xml + "</body>");
            return dir;
        }

        /// <summary>Runs the test with the folder as working directory, Imagess shown from it.</summary>
        private static void With(string dir, Action<Imagess> test)
        {
            // The old directory is kept and restored in finally, because the current directory
            // belongs to the whole process and later tests depend on it.
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            Imagess form = null;
            try
            {
                // The form is built on the UI thread. The test body itself runs outside Ui.Run, so
                // each body wraps its control work in its own Ui.Run or Ui.Modal.
                Ui.Run(() => { form = new Imagess(); form.Show(); });
                test(form);
            }
            finally
            {
                // form can still be null here if the constructor threw.
                Ui.Run(() => form?.Dispose());
                Environment.CurrentDirectory = old;
            }
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            // The search covers every descendant and returns the first match. A missing name
            // throws IndexOutOfRangeException.
            return (T)root.Controls.Find(name, true)[0];
        }

        internal static void Raise(Control c, string method, EventArgs e)
        {
            // Calls a non-public OnX method through reflection, so the test can raise an event
            // without user input. The method is looked up by the exact runtime type of e, so
            // callers pass the argument type the method declares, such as EventArgs.Empty for
            // OnClick or MouseEventArgs for OnMouseWheel.
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        private static picbox2 Pics(Imagess f, int tab)
        {
            // This relies on each tab page's first control being its picbox2.
            return (picbox2)Find<TabControl>(f, "tabControl1").TabPages[tab].Controls[0];
        }

        private static List<int> Widths(Imagess f, int tab)
        {
            return Pics(f, tab).Getimage().Select(i => i.Width).ToList();
        }

        private static List<PictureBox> Boxes(Imagess f)
        {
            // These are the picture boxes of the first tab, in panel5's control order, which the
            // tests treat as the display order.
            return Find<Panel>(Pics(f, 0), "panel5").Controls.OfType<PictureBox>().ToList();
        }

        /// <summary>Shows Imagess modally, as Program does, and clicks 保存.</summary>
        private static XmlDocument Save(string dir)
        {
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            DialogResult result = DialogResult.None;
            try
            {
                Ui.Modal(() => { using (var f = new Imagess()) result = f.ShowDialog(); }, f => Find<Button>(f, "button2").PerformClick());
            }
            finally { Environment.CurrentDirectory = old; }
            Assert.Equal(DialogResult.OK, result);
            var xd = new XmlDocument();
            xd.Load(Path.Combine(dir, "ImageProcess.xml"));
            return xd;
        }

        /// <summary>
        /// The image written as "Image\NAME" in the folder. Under Mono, GDI+ takes the name as
        /// it is, so the file is "Image\NAME" in the folder itself; on Windows it is in Image.
        /// </summary>
        internal static Image Written(string dir, string name)
        {
            // The file's path is made relative to dir, with '/' turned into '\\', before
            // comparing. This matches both a file inside Image and a file literally named
            // "Image\NAME". The +1 skips the separator, so dir must not end with one.
            string file = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .First(p => p.Substring(dir.Length + 1).Replace('/', '\\') == name);
            return new Bitmap(file);
        }

        private static List<string> Files(XmlDocument xd, string path)
        {
            // Returns the ImageFile attribute of each Image child under every node matching path,
            // in document order.
            return xd.SelectNodes(path + "/Image").Cast<XmlElement>().Select(e => e.GetAttribute("ImageFile")).ToList();
        }

        [Fact]
        public void LoadsTheGroupsIntoTabsCoronaryFirst()
        {
            // The coronary group comes first, titled with a fixed name. The lesions follow in XML
            // order, each titled lesion-operation.
            With(Folder("LAD-PCI", "RCA-PTCA"), f => Ui.Run(() =>
            {
                var tabs = Find<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text);
                Assert.Equal(new[] { "冠脉造影-冠脉造影", "LAD-PCI", "RCA-PTCA" }, tabs);
                Assert.Equal(new[] { 10, 11, 12 }, Widths(f, 0));
                Assert.Equal(new[] { 20 }, Widths(f, 1));
                Assert.Equal(new[] { 21 }, Widths(f, 2));
            }));
        }

        [Fact]
        public void LayoutButtonsAndRowsColumnsSetTheGrid()
        {
            With(Folder("LAD-PCI"), f => Ui.Run(() =>
            {
                Panel panel = Find<Panel>(Pics(f, 0), "panel5");
                Action<int, int> expect = (r, c) =>
                {
                    // Boxes are laid out with 5 px gaps on both sides of every row and column, and
                    // integer division drops the remainder. For example, a 300 px wide panel with
                    // 3 columns gives (300 - 4*5)/3 = 93.
                    Assert.Equal((panel.Width - (c + 1) * 5) / c, Boxes(f)[0].Width);
                    Assert.Equal((panel.Height - (r + 1) * 5) / r, Boxes(f)[0].Height);
                };
                foreach (int n in new[] { 1, 2, 3, 4, 5 })
                {
                    Find<Button>(f, "btn" + n + "X" + n).PerformClick();
                    expect(n, n);
                }
                // The custom layout takes its rows from textBox1 and its columns from textBox2,
                // applied by button3.
                Find<TextBox>(f, "textBox1").Text = "1";
                Find<TextBox>(f, "textBox2").Text = "3";
                Find<Button>(f, "button3").PerformClick();
                expect(1, 3);
                // A value that is not a number leaves the 1x3 layout in place.
                Find<TextBox>(f, "textBox1").Text = "a";
                Find<Button>(f, "button3").PerformClick();
                expect(1, 3);
            }));
        }

        [Fact]
        public void ContextMenuDeletesAndMovesAndAClickEnlarges()
        {
            With(Folder(), f =>
            {
                Ui.Run(() =>
                {
                    // The first box moves down (10,11,12 becomes 11,10,12). The third then moves
                    // up (11,12,10). Deleting the middle one leaves 11,10.
                    Ui.Menu(Boxes(f)[0], "下移");
                    Assert.Equal(new[] { 11, 10, 12 }, Widths(f, 0));
                    Ui.Menu(Boxes(f)[2], "上移");
                    Assert.Equal(new[] { 11, 12, 10 }, Widths(f, 0));
                    Ui.Menu(Boxes(f)[1], "删除");
                    Assert.Equal(new[] { 11, 10 }, Widths(f, 0));
                });
                var opened = new List<Form>();
                // A click on a box opens a modal window. The answer records it and closes it, and
                // exactly one ImageForm is expected.
                Ui.Modal(() => Raise(Boxes(f)[1], "OnClick", EventArgs.Empty), m => { opened.Add(m); m.Close(); });
                Assert.IsType<ImageForm>(Assert.Single(opened));
            });
        }

        [Fact]
        public void SaveWritesTheImagesAndTheXmlAndReturnsOk()
        {
            string dir = Folder("LAD-PCI");
            XmlDocument xd = Save(dir);
            List<string> coronary = Files(xd, "body/Coronary");
            List<string> lad = Files(xd, "body/Lesion/Operation");
            Assert.Equal(3, coronary.Count);
            Assert.All(coronary, n => Assert.StartsWith("Image\\Coronary_", n));
            // The file name replaces the dash between lesion and operation with an underscore.
            Assert.StartsWith("Image\\LAD_PCI_", Assert.Single(lad));
            // The saved files keep their source images' order and widths.
            Assert.Equal(new[] { 10, 11, 12 }, coronary.Select(n => Written(dir, n).Width));
            Assert.Equal(20, Written(dir, lad[0]).Width);
        }

        [Fact]
        public void ATabWhoseNameHoldsADashIsSavedAndSoAreTheTabsAfterIt()
        {
            // The middle tab's lesion is "L-1". It keeps its inner dash in the file name, and the
            // tab after it is still saved.
            XmlDocument xd = Save(Folder("LAD-PCI", "L-1-PCI", "RCA-PTCA"));
            Assert.StartsWith("Image\\L-1_PCI_", Assert.Single(Files(xd, "body/Lesion[@LesionName='L-1']/Operation")));
            Assert.StartsWith("Image\\RCA_PTCA_", Assert.Single(Files(xd, "body/Lesion[@LesionName='RCA']/Operation")));
        }

        [Fact]
        public void OpensTheViewerAndShowsThePickedFramesThenTakesItsGroupsAsTabs()
        {
            // A fresh accession number with one grey.dcm series, so the viewer finds only this
            // series.
            string accno = TestData.NewAccno();
            TestData.AddSeries(accno, TestData.File("grey.dcm"));
            With(Folder("LAD-PCI"), f =>
            {
                // button1 opens the series viewer modally. The answer queries, focuses the first
                // cell, picks its frame and confirms.
                Ui.Modal(() => Find<Button>(f, "button1").PerformClick(), m =>
                {
                    Find<TextBox>(m, "txtAccno").Text = accno;
                    Find<Button>(m, "btnQuery").PerformClick();
                    Find<PicTable>(m, "picTable").SingleSelect(0);
                    Find<Button>(m, "btnPick").PerformClick();
                    Find<Button>(m, "btnOK").PerformClick();
                });
                Ui.Run(() =>
                {
                    // The picked 32 px frame is added at the end of the coronary tab, and the tab
                    // count is still 2.
                    Assert.Equal(new[] { 10, 11, 12, 32 }, Widths(f, 0));
                    Assert.Equal(2, Find<TabControl>(f, "tabControl1").TabCount);
                    // The public save handler is called directly, on the UI thread. After it, only
                    // the coronary tab is left, holding only the picked frame.
                    f.button2_Click(null, null);
                    Assert.Equal("冠脉造影-冠脉造影", Assert.Single(Find<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>()).Text);
                    Assert.Equal(new[] { 32 }, Widths(f, 0));
                });
            });
        }
    }
}
