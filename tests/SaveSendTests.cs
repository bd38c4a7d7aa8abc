/*
 * Checks PicTable's export and send paths: one frame as a JPEG, every frame of the checked series
 * as JPEGs, one AVI per checked series, and DICOM C-STORE of the checked series. The grids are
 * built with the helpers imported from PicTableTests, and the files are checked in a fresh folder
 * after the UI work ends. Output names take a 1-based, three-digit suffix for the series and the
 * frame. Two external tools must be on the path: ffprobe reads back the videos, and storescp
 * receives the C-STORE on a free local port.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;
using static Jalvelor.Tests.PicTableTests;

namespace Jalvelor.Tests
{
    /// <summary>Saving frames, images and videos of the series grid, and sending the checked series to a PACS.</summary>
    public class SaveSendTests
    {
        [Fact]
        public void SaveCurImageWritesTheFocusedFrame()
        {
            string dir = TestData.NewDir();
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                    t.SingleSelect(0);
                    t.GoTo(4);
                    // Frame index 4 of the focused cell is written as "scan_005.jpg": the index
                    // plus one, padded to three digits. Only the focused cell is saved.
                    t.SaveCurImage(Path.Combine(dir, "scan"));
                }
            });
            Assert.Equal(new[] { "scan_005.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName));
            using (var img = Image.FromFile(Path.Combine(dir, "scan_005.jpg"))) Assert.Equal(new Size(32, 32), img.Size);
        }

        [Fact]
        public void SaveImagesWritesEveryFrameOfTheCheckedSeriesAndCloses()
        {
            string dir = TestData.NewDir();
            bool forced = false;
            Ui.Run(() =>
            {
                using (var form = new Form())
                using (var watchdog = new Timer { Interval = 20000 })
                {
                    var t = Open(form, 1, 3, "grey.dcm", "g16.dcm", "rgb.dcm");
                    // Cell 2 (rgb.dcm, 3 frames) is checked before cell 0 (grey.dcm, 12 frames).
                    // The expected names give 001 to the 3-frame series, so series numbering
                    // follows check order, not grid position. The unchecked g16.dcm writes
                    // nothing.
                    Cell(t, 2, 0).Check(true);
                    Cell(t, 0, 0).Check(true);
                    // the dialog must close itself; the watchdog only keeps a failure from hanging
                    watchdog.Tick += (s, e) => { forced = true; foreach (var f in Application.OpenForms.OfType<ProcessBarDlg>().ToList()) f.Close(); };
                    watchdog.Start();
                    t.SaveImages(Path.Combine(dir, "img"));
                }
            });
            Assert.False(forced);
            var names = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToList();
            var expected = Enumerable.Range(1, 3).Select(i => $"img_001_{i:D3}.jpg")
                .Concat(Enumerable.Range(1, 12).Select(i => $"img_002_{i:D3}.jpg"));
            Assert.Equal(expected, names);
            // The last file of the second series is 32×32, the size of grey.dcm's frames.
            using (var img = Image.FromFile(Path.Combine(dir, "img_002_012.jpg"))) Assert.Equal(new Size(32, 32), img.Size);
        }

        private static string Probe(string file)
        {
            // Counts the frames actually decoded in the first video stream. The test expects the
            // CSV fields in the order width, height, frame rate, frame count.
            var p = Process.Start(new ProcessStartInfo("ffprobe", $"-v error -count_frames -select_streams v:0 -show_entries stream=nb_read_frames,width,height,r_frame_rate -of csv=p=0 \"{file}\"") { RedirectStandardOutput = true, UseShellExecute = false });
            string s = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return s;
        }

        [Fact]
        public void SaveVideoWritesAllFramesOfEachCheckedSeries()
        {
            string dir = TestData.NewDir();
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                    t.Fps = 5;
                    // Both series are checked. With Fps 5 each AVI must report a 5/1 frame rate:
                    // v_001 holds grey.dcm's 12 frames at 32×32, and v_002 holds rgb.dcm's 3
                    // frames at 16×16.
                    t.CheckBoxSelect(0, 1);
                    t.SaveSelectAviWithProcessBar(Path.Combine(dir, "v"));
                    // The progress dialog is already gone by the time the save call returns.
                    Assert.Empty(Application.OpenForms.OfType<ProcessBarDlg>());
                }
            });
            Assert.Equal("32,32,5/1,12", Probe(Path.Combine(dir, "v_001.avi")));
            Assert.Equal("16,16,5/1,3", Probe(Path.Combine(dir, "v_002.avi")));
        }

        private static int FreePort()
        {
            // Binding to port 0 makes the OS pick an unused port. The listener is stopped at once,
            // so the port is free for storescp, or it serves as a port with nothing listening.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void SendCStoreSendsTheCheckedSeries()
        {
            string dir = TestData.NewDir();
            int port = FreePort();
            // storescp accepts with AE title PACS and writes each received object into dir.
            var scp = Process.Start(new ProcessStartInfo("storescp", $"--fork -aet PACS -od \"{dir}\" {port}") { UseShellExecute = false });
            try
            {
                // Waits until the receiver accepts TCP connections before anything is sent.
                Assert.True(PumpUntil(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 5000));
                PicTable t = null;
                var form = new Form();
                // The form and table are created in one UI run and reused across the modal runs
                // below. The form is disposed in finally.
                Ui.Run(() => t = Open(form, 1, 3, "grey.dcm", "rgb.dcm", "g16.dcm"));
                try
                {
                    var none = Ui.Modal(() => t.SendCStore("127.0.0.1", port, "PACS"));
                    // With no box checked, the send produces a single message.
                    Assert.Contains("未选择序列！", Assert.Single(none));

                    Ui.Run(() => { Cell(t, 0, 0).Check(true); Cell(t, 2, 0).Check(true); });
                    var sent = Ui.Modal(() => t.SendCStore("127.0.0.1", port, "PACS"));
                    Assert.Contains("成功发送2个序列", Assert.Single(sent));
                    // Two series are checked, so two files must arrive in the receiver's folder.
                    Assert.True(PumpUntil(() => Directory.GetFiles(dir).Length == 2, 5000));

                    int closed = FreePort();
                    var failed = Ui.Modal(() => t.SendCStore("127.0.0.1", closed, "PACS"));
                    string text = Assert.Single(failed);
                    Assert.Contains("发送失败！ ", text);
                    // The failure marker is six characters long. After trimming '|' and spaces,
                    // the text following it must be non-empty, so the message also carries the
                    // cause.
                    Assert.True(text.Substring(text.IndexOf("发送失败！ ") + 6).Trim('|', ' ').Length > 0, text);
                }
                finally { Ui.Run(() => form.Dispose()); }
            }
            finally
            {
                // The receiver is killed even when the test fails, so it does not keep the port or
                // the folder in use.
                scp.Kill();
                scp.WaitForExit();
            }
        }

        private static bool PumpUntil(Func<bool> until, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms) System.Threading.Thread.Sleep(50);
            return until();
        }
    }
}
