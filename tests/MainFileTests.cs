/*
 * Tests MainFile, the series browser. Each test shows one built with three null arguments,
 * registers series from test DICOM files under a fresh accession number, and queries it. The tests
 * then work the buttons and check the PicTable grid, playback, selection, saved files, the PACS
 * send, tag tooltips and the ImageProcess.xml it writes. With builds and queries on the UI thread
 * and disposes the form in finally. Bodies that open modal windows use Ui.Modal with an answer,
 * and Pump waits for conditions driven by timers or by other processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.soltalin.medical.jalvelor;
using Xunit;
using static Jalvelor.Tests.ImagessTests;

namespace Jalvelor.Tests
{
    public class MainFileTests
    {
        private static void Query(MainFile m, params string[] files)
        {
            // A new accession number per query keeps series from earlier tests out of the result.
            // The series are added in argument order, which is the order the grid shows them.
            string accno = TestData.NewAccno();
            foreach (string file in files) TestData.AddSeries(accno, TestData.File(file));
            Find<TextBox>(m, "txtAccno").Text = accno;
            Click(m, "btnQuery");
        }

        /// <summary>Runs the test on a shown MainFile, built as Imagess builds it, after a query.</summary>
        private static void With(Action<MainFile> test, params string[] files)
        {
            MainFile m = null;
            try
            {
                // The query runs in the same Ui.Run as Show, so every test starts on a queried
                // form.
                Ui.Run(() => { m = new MainFile(null, null, null); m.Show(); Query(m, files); });
                test(m);
            }
            finally { Ui.Run(() => m?.Dispose()); }
        }

        private static void Click(Control m, string name) { Find<Button>(m, name).PerformClick(); }
        private static PicTable Table(MainFile m) { return Find<PicTable>(m, "picTable"); }
        /// <summary>
        /// Sorted by Index, the position in the result list of the series each cell shows. On the
        /// second page of a 1x2 layout the first cell's Index is 2.
        /// </summary>
        private static List<PicItemControl> Cells(MainFile m) { return Table(m).Controls.OfType<PicItemControl>().OrderBy(c => c.Index).ToList(); }

        private static IEnumerable<Control> All(Control c)
        {
            // Yields every descendant depth-first, each control before its own children.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>Waits for the condition, pumping messages when on the UI thread.</summary>
        private static bool Pump(Func<bool> until, int ms = 3000, bool ui = true)
        {
            var sw = Stopwatch.StartNew();
            // Polls every 5 ms and pumps messages only when ui is true. Waits on other processes
            // pass false because they run from the test thread. The final check is returned, so a
            // condition met right at the deadline still counts.
            while (!until() && sw.ElapsedMilliseconds < ms) { if (ui) Application.DoEvents(); System.Threading.Thread.Sleep(5); }
            return until();
        }

        [Fact]
        public void QueryFillsTheGrid()
        {
            With(m => Ui.Run(() =>
            {
                // One frame count per series in query order: 12 for grey.dcm and 3 for rgb.dcm.
                Assert.Equal(new[] { 12, 3 }, Table(m).PicCouts);
                Click(m, "btn1X2");
                // The 1x2 layout shows both series, and their first images are 32 and 16 px wide.
                Assert.Equal(new[] { 32, 16 }, Cells(m).Select(c => All(c).OfType<PictureBox>().Single().Image.Width));
                Assert.Same(m, Table(m).mainfile);
                // A new query starts on its first page, with no focus and no checks.
                Click(m, "btn1X1");
                Table(m).SingleSelect(0);
                // A wheel delta of 120 on a 1x1 page moves to series 1. Select-all then checks
                // only that page, hence the single index 1.
                Raise(m, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Click(m, "btnSelectAll");
                Assert.Equal(new[] { 1 }, Table(m).SelectedIndex);
                Query(m, "g16.dcm");
                Assert.Equal(0, Cells(m)[0].Index);
                Assert.Null(Table(m).GetSelectControl());
                Assert.Empty(Table(m).SelectedIndex);
            }), "grey.dcm", "rgb.dcm");
        }

        [Fact]
        public void LayoutFpsPlaybackAndFrameButtonsDriveTheTable()
        {
            With(m => Ui.Run(() =>
            {
                PicTable t = Table(m);
                // Each button's name gives the rows and columns it sets.
                foreach (string n in new[] { "1X1", "1X2", "2X2", "2X3", "3X3", "3X4", "4X4", "4X5", "5X5" })
                {
                    Click(m, "btn" + n);
                    Assert.Equal(n, t.RowCount + "X" + t.ColumnCount);
                }
                // The frame rate box starts at 10, and a change is passed to the table's Fps.
                Assert.Equal(10, (int)Find<NumericUpDown>(m, "nudFps").Value);
                Find<NumericUpDown>(m, "nudFps").Value = 50;
                Assert.Equal(50, t.Fps);

                Click(m, "btn1X1");
                t.SingleSelect(0);
                PicItemControl c = t.GetSelectControl();
                Click(m, "btnNext"); Assert.Equal(1, c.CurIndex);
                // grey.dcm has 12 frames, numbered 0 to 11, so Last gives 11 and Previous then
                // gives 10.
                Click(m, "btnLast"); Assert.Equal(11, c.CurIndex);
                Click(m, "btnPre"); Assert.Equal(10, c.CurIndex);
                Click(m, "btnFirst"); Assert.Equal(0, c.CurIndex);
                // The box counts from 1: frame 5 is index 4.
                Find<NumericUpDown>(m, "nudFrame").Value = 5;
                Click(m, "btnGoTo"); Assert.Equal(4, c.CurIndex);

                // At 50 fps, the 3 s allowed by Pump leaves room for many frame steps before index
                // 3 must appear.
                Click(m, "btnPlay");
                Assert.True(t.IsPlaying);
                Assert.True(Pump(() => c.CurIndex == 3));
                Click(m, "btnPause");
                int at = c.CurIndex;
                // Pumping for 200 ms with a false condition only lets time pass. A paused table
                // must not move meanwhile.
                Pump(() => false, 200);
                Assert.Equal(at, c.CurIndex);
                Click(m, "btnContinue");
                Assert.True(Pump(() => c.CurIndex != at));
                Click(m, "btnStop");
                Assert.Equal(0, c.CurIndex);
                Assert.False(t.IsPlaying);
                Click(m, "btnRevPlay");
                Assert.True(Pump(() => c.CurIndex == 9));
                Click(m, "btnGoTo");
                // GoTo puts the frame back to index 4, since the box still says 5. Part-play then
                // runs up to the last frame, 11, and stays there, as the 200 ms wait that follows
                // shows.
                Click(m, "btnPartPlay");
                Assert.True(Pump(() => c.CurIndex == 11));
                Pump(() => false, 200);
                Assert.Equal(11, c.CurIndex);
            }), "grey.dcm");
        }

        [Fact]
        public void CheckAllChecksThePageAndUncheckAllClearsIt()
        {
            With(m => Ui.Run(() =>
            {
                // Three series on a 1x2 page: select-all checks only the two visible cells. The
                // order is sorted away because it is not fixed.
                Click(m, "btn1X2");
                Click(m, "btnSelectAll");
                Assert.Equal(new[] { 0, 1 }, Table(m).SelectedIndex.OrderBy(i => i));
                Click(m, "btnUnSelectAll");
                Assert.Empty(Table(m).SelectedIndex);
                Assert.All(Cells(m), c => Assert.False(All(c).OfType<CheckBox>().Single().Checked));
            }), "grey.dcm", "rgb.dcm", "g16.dcm");
        }

        /// <summary>
        /// Clicks the button and answers Mono's save dialog with the file name. The dialog opens in
        /// an empty folder: Mono's dialog makes thumbnails of the images in the folder it shows,
        /// and a click meanwhile deadlocks (MWFFileView.ThumbnailCreator).
        /// </summary>
        private static void SaveAs(MainFile m, string button, string fileName)
        {
            // Set only if the watchdog had to close a window. The assertion at the end turns that
            // into a failure.
            bool forced = false;
            // The dialog is a private field, read through reflection so its start folder can be
            // set before the click.
            var dialog = (SaveFileDialog)typeof(MainFile).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
            dialog.FileName = Path.Combine(TestData.NewDir(), "x");
            Ui.Modal(() => Click(m, button), f =>
            {
                // Only the save dialog has a "Save" button. Any other modal window is taken to be
                // the progress window.
                Button save = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
                if (save == null)
                {
                    // The progress window closes itself; the watchdog only keeps a failure from hanging.
                    var watchdog = new Timer { Interval = 30000 };
                    watchdog.Tick += (s, e) => { watchdog.Dispose(); forced = true; f.Close(); };
                    watchdog.Start();
                    return;
                }
                // The exact-type and style checks pick the editable plain combo, which holds the
                // file name, over any drop-down list or combo subclass in the dialog.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                save.PerformClick();
            });
            Assert.False(forced);
        }

        [Fact]
        public void SaveFrameImagesAndVideoGoThroughTheSaveDialog()
        {
            string dir = TestData.NewDir();
            With(m =>
            {
                // 1x2 page, first cell focused and moved to frame index 1, both series checked.
                Ui.Run(() => { Click(m, "btn1X2"); Table(m).SingleSelect(0); Click(m, "btnNext"); Click(m, "btnSelectAll"); });
                SaveAs(m, "btnSaveCur", Path.Combine(dir, "cur"));
                SaveAs(m, "btnSaveImages", Path.Combine(dir, "img"));
                SaveAs(m, "btnSaveAvi", Path.Combine(dir, "v"));
            }, "grey.dcm", "rgb.dcm");
            var names = Directory.GetFiles(dir).Select(Path.GetFileName).ToList();
            // The current frame, index 1, is saved with the 1-based number 002.
            Assert.Contains("cur_002.jpg", names);
            // 15 frame images: 12 from grey.dcm plus 3 from rgb.dcm, the two checked series.
            Assert.Equal(15, names.Count(n => n.StartsWith("img_")));
            Assert.Contains("v_001.avi", names);
            // One AVI per checked series, numbered from 001.
            Assert.Contains("v_002.avi", names);
        }

        [Fact]
        public void SendPacsStoresTheCheckedSeriesAtTheConfiguredPacs()
        {
            string dir = TestData.NewDir();
            // Binding to port 0 gets a free port from the system. The listener is stopped at once
            // so storescp can take the port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // storescp answers as AE title PACS and writes whatever it receives into dir.
            var scp = Process.Start(new ProcessStartInfo("storescp", $"--fork -aet PACS -od \"{dir}\" {port}") { UseShellExecute = false });
            try
            {
                // Waits up to 5 s, from the test thread, until a TCP connection to the port
                // succeeds, meaning storescp is listening.
                Assert.True(Pump(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 5000, false));
                With(m =>
                {
                    // The query reloads FileConfig, so the port is set afterwards.
                    Ui.Run(() => { Click(m, "btnSelectAll"); FileConfig.Instance.PacsPort = port; });
                    // Exactly one modal message appears, and its text reports one series sent.
                    Assert.Contains("成功发送1个序列", Assert.Single(Ui.Modal(() => Click(m, "btnSendPacs"))));
                }, "grey.dcm");
                // The single stored file shows that the series arrived.
                Assert.True(Pump(() => Directory.GetFiles(dir).Length == 1, 5000, false));
            }
            finally { scp.Kill(); scp.WaitForExit(); }
        }

        [Fact]
        public void SingleSeriesOpensTheFocusedSeriesAlone()
        {
            With(m => Ui.Run(() =>
            {
                // The forms open before the click are recorded, so the new SingleDicomForm is
                // found as the difference.
                var before = Application.OpenForms.OfType<SingleDicomForm>().ToList();
                Table(m).SingleSelect(0);
                Click(m, "btnSingle");
                using (var single = Assert.Single(Application.OpenForms.OfType<SingleDicomForm>().Except(before)))
                    Assert.Equal(12, Find<PictureBoxTable>(single, "pictureBoxTable1").GetImageCount());
            }), "grey.dcm");
        }

        [Fact]
        public void EachChosenTagIsAddedToTheTooltips()
        {
            With(m =>
            {
                Ui.Run(() => Table(m).SingleSelect(0));
                // Each tag is chosen by the text of its list item's Tag. They are Patient's Name
                // and Rows in DICOM terms, and each choice adds one to the tooltips.
                foreach (string tag in new[] { "(0010,0010)", "(0028,0010)" })
                    Ui.Modal(() => Click(m, "btnTag"), f =>
                    {
                        Find<ListView>(f, "lvDatas").Items.Cast<ListViewItem>().First(i => i.Tag.ToString() == tag).Selected = true;
                        Click(f, "btnOK");
                    });
                Ui.Run(() =>
                {
                    PicItemControl c = Cells(m)[0];
                    // The tooltip object is a private field, found as the first instance field of
                    // type ToolTip.
                    ToolTip tip = (ToolTip)c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(x => x.FieldType == typeof(ToolTip)).GetValue(c);
                    // The tooltip text of every descendant control is joined, so the check does
                    // not depend on which control carries it.
                    string text = string.Join("\n", All(c).Select(tip.GetToolTip));
                    Assert.Contains("ZHANG^SAN", text);
                    // 32 is the Rows value the test expects from grey.dcm.
                    Assert.Contains("32", text);
                });
            }, "grey.dcm");
        }

        [Fact]
        public void TheWheelPagesTheGridWithinTheList()
        {
            With(m => Ui.Run(() =>
            {
                Click(m, "btn1X2");
                var seen = new List<int>();
                // Three series at two per page: the pages start at 0 and 2. A second forward step
                // stays at 2 because no page lies past the last series, and likewise backwards at
                // 0.
                foreach (int delta in new[] { 120, 120, -120, -120 })
                {
                    Raise(m, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
                    seen.Add(Cells(m)[0].Index);
                }
                Assert.Equal(new[] { 2, 2, 0, 0 }, seen);
            }), "grey.dcm", "rgb.dcm", "g16.dcm");
        }

        [Fact]
        public void PickAndOkWriteTheFramesToANewImageProcessXml()
        {
            string dir = TestData.NewDir();
            // The Image subfolder is created first; the frames are written as Image\ names under
            // the current directory.
            Directory.CreateDirectory(Path.Combine(dir, "Image"));
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            DialogResult result = DialogResult.None;
            List<List<System.Drawing.Image>> groups = null;
            System.Drawing.Image frame = null;
            try
            {
                // The answer receives the MainFile itself as the modal window. GetImages is read
                // after ShowDialog returns but before the form is disposed.
                Ui.Modal(() => { using (var m = new MainFile(null, null, null)) { result = m.ShowDialog(); groups = m.GetImages(); } }, f =>
                {
                    var m = (MainFile)f;
                    Query(m, "grey.dcm");
                    Table(m).SingleSelect(0);
                    Click(m, "btnNext");
                    // The frame shown at cell 0, index 1, is kept for the NotSame check below.
                    frame = Table(m).GetImgsAt(0, 1);
                    Click(m, "btnPick");
                    Click(m, "btnOK");
                });
            }
            finally { Environment.CurrentDirectory = old; }
            Assert.Equal(DialogResult.OK, result);
            // One group holding one image, and it is a separate object from the frame on screen.
            Assert.NotSame(frame, Assert.Single(Assert.Single(groups)));
            var xd = new XmlDocument();
            xd.Load(Path.Combine(dir, "ImageProcess.xml"));
            Assert.NotNull(xd.SelectSingleNode("body/DSAVideo"));
            string name = ((XmlElement)xd.SelectSingleNode("body/Coronary/Image")).GetAttribute("ImageFile");
            Assert.StartsWith("Image\\Coronary_", name);
            // The written image is 32 px wide, the width of grey.dcm's frames.
            Assert.Equal(32, Written(dir, name).Width);
        }
    }
}
