/*
 * Drives a real PicTable, a grid of PicItemControl cells that shows the series of one accession
 * number, inside a shown form. Open builds every fixture: it registers the test files as series
 * under a fresh accession number, docks a PicTable in a 600×500 form, shows it, lays out the grid
 * and then loads the list. Cell, Find and Num read the control tree; Raise fires protected event
 * handlers by reflection as user input would; Pump runs the message loop so playback timers can
 * tick. Tests that change static state (StaticConfig.threshold, the print array and counters) put
 * it back in finally blocks, and SaveSendTests reuses these helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    /// <summary>The series grid: cells, paging, playback, frames, selection, single window, tooltips, print.</summary>
    public class PicTableTests
    {
        /// <summary>A shown form holding a PicTable with the files as the series of a new accession number.</summary>
        internal static PicTable Open(Form form, int rows, int cols, params string[] files)
        {
            // A new accession number per call means the list loaded below holds only the files
            // added here, and the tests expect it in that order: the first file is series 0 in
            // cell (0,0).
            string accno = TestData.NewAccno();
            foreach (string f in files) TestData.AddSeries(accno, TestData.File(f));
            var table = new PicTable { Dock = DockStyle.Fill };
            form.Size = new Size(600, 500);
            form.Controls.Add(table);
            form.Show();
            // The grid is laid out before List is assigned, and the form is already shown, so the
            // tests can read filled cells as soon as Open returns.
            table.SetCells(rows, cols);
            table.List = new DbHelper().getDicomListByAccno(accno);
            return table;
        }

        /// <summary>
        /// Arguments go column first, then row, as TableLayoutPanel.GetControlFromPosition takes
        /// them; an empty position gives null.
        /// </summary>
        internal static PicItemControl Cell(PicTable t, int col, int row) { return (PicItemControl)t.GetControlFromPosition(col, row); }

        /// <summary>
        /// Depth-first search in Controls order that returns the first match at any depth, or null
        /// when none exists. Num relies on the frame label being the first Label found in a cell.
        /// </summary>
        internal static T Find<T>(Control c) where T : Control
        {
            foreach (Control child in c.Controls)
            {
                if (child is T found) return found;
                var deeper = Find<T>(child);
                if (deeper != null) return deeper;
            }
            return null;
        }

        internal static void Raise(Control c, string onEvent)
        {
            // Calls the protected Control.OnXxx(EventArgs) by name, so the handlers run as they
            // would after real input. Virtual dispatch reaches overrides such as CheckBox's, which
            // toggles the box as a user click does.
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>Pumps messages (timers tick) until the condition holds or ms pass.</summary>
        internal static bool Pump(Func<bool> until, int ms)
        {
            var sw = Stopwatch.StartNew();
            // Application.DoEvents lets WinForms timers fire between checks, and the 2 ms sleep
            // keeps the wait from spinning at full speed.
            while (!until() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(2); }
            // The condition is evaluated once more here. The wrap detectors below leave prev
            // unchanged once they report a wrap, so this repeat call still returns true.
            return until();
        }

        /// <summary>
        /// The cell's frame label reads "current/total", 1-based; cells past the end of the list
        /// show an empty string.
        /// </summary>
        private static string Num(PicItemControl c) { return Find<Label>(c).Text; }

        [Fact]
        public void GridShowsEachSeriesAndPages()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    // There are three series on a 1×2 page: grey.dcm has 12 frames, rgb.dcm 3 and
                    // g16.dcm 1, as the labels show.
                    var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm", "g16.dcm");
                    PicItemControl a = Cell(t, 0, 0), b = Cell(t, 1, 0);
                    // A cell's Index is the page start plus its row-major position, so on the
                    // first page the cells are series 0 and 1.
                    Assert.Equal(new[] { 0, 1 }, new[] { a.Index, b.Index });
                    Assert.Equal("1/12", Num(a));
                    Assert.Equal("1/3", Num(b));

                    // next page: the second cell lies past the end and shows nothing
                    t.Index = 2;
                    // Moving to the second page starts it at series 2. The page covers series 2
                    // and 3, but only three series exist, so the second cell is past the end.
                    t.UpdateData();
                    Assert.Equal(new[] { 2, 3 }, new[] { a.Index, b.Index });
                    Assert.Equal("1/1", Num(a));
                    Assert.Equal("", Num(b));
                    Assert.Null(Find<PictureBox>(b).Image);
                    Assert.False(Find<CheckBox>(b).Visible);

                    t.SetCells(2, 2);
                    // SetCells starts again from series 0 even though the page start was 2, and
                    // numbers the cells row by row: (0,0)=0, (1,0)=1, (0,1)=2, (1,1)=3.
                    Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { Cell(t, 0, 0).Index, Cell(t, 1, 0).Index, Cell(t, 0, 1).Index, Cell(t, 1, 1).Index });
                    Assert.Equal("1/1", Num(Cell(t, 0, 1)));
                }
            });
        }

        [Fact]
        public void PlaybackLoopsReversesResumesAndPartPlays()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var t = Open(form, 1, 1, "grey.dcm");
                    var c = Cell(t, 0, 0);
                    // Playback, like the frame navigation tested below, acts on the selected cell,
                    // so cell 0 is selected before playing.
                    t.SingleSelect(0);
                    t.Fps = 25;
                    c.GoTo(5);
                    t.Play();
                    Assert.True(t.IsPlaying);
                    // Play starts from frame 0 even though the cell was moved to frame 5 first.
                    Assert.Equal(0, c.CurIndex);
                    // looping: after the last frame comes frame 0
                    int prev = 0;
                    // The lambda keeps the last frame seen before the index drops. A wrap at 25
                    // fps therefore shows as prev=11 (the last of 12 frames) followed by 0.
                    Assert.True(Pump(() => { bool wrapped = c.CurIndex < prev; if (!wrapped) prev = c.CurIndex; return wrapped; }, 5000));
                    Assert.Equal(11, prev);
                    Assert.Equal(0, c.CurIndex);

                    t.RevPlay();
                    // Reverse play begins at the last frame and counts down, so frame 9 comes
                    // after 11 and 10.
                    Assert.Equal(11, c.CurIndex);
                    Assert.True(Pump(() => c.CurIndex == 9, 3000));
                    t.Pause();
                    Assert.False(t.IsPlaying);
                    int paused = c.CurIndex;
                    // a rate change while paused does not start playback
                    t.Fps = 30;
                    // A condition that is never true just runs the message loop for the full 300
                    // ms, so any running timer would have moved the frame.
                    Pump(() => false, 300);
                    Assert.Equal(paused, c.CurIndex);

                    // continue goes on backwards, wrapping from 0 to the last frame
                    t.ContinuePlay();
                    Assert.True(t.IsPlaying);
                    prev = c.CurIndex;
                    // Backwards, a wrap shows as a rise: prev is 0 and the next frame is 11.
                    Assert.True(Pump(() => { bool wrapped = c.CurIndex > prev; if (!wrapped) prev = c.CurIndex; return wrapped; }, 5000));
                    Assert.Equal(0, prev);
                    Assert.Equal(11, c.CurIndex);

                    // a rate change while playing restarts at the new rate: at 2 fps nothing moves for 250 ms
                    t.Fps = 2;
                    Assert.True(t.IsPlaying);
                    int at = c.CurIndex;
                    // At 2 fps a frame lasts 500 ms, so nothing changes within 250 ms if the timer
                    // restarted at the new rate. A step must still come within 2 s.
                    Pump(() => false, 250);
                    Assert.Equal(at, c.CurIndex);
                    Assert.True(Pump(() => c.CurIndex != at, 2000));

                    t.Stop();
                    Assert.False(t.IsPlaying);
                    // Stop also rewinds the cell to frame 0, unlike Pause, which keeps the frame
                    // it was on.
                    Assert.Equal(0, c.CurIndex);

                    // part play: from the current frame to the last, once
                    t.Fps = 25;
                    c.GoTo(8);
                    t.PartPlay();
                    Assert.True(Pump(() => c.CurIndex == 11, 3000));
                    Pump(() => false, 300);
                    // After reaching frame 11 the part play ends: 300 ms more at 25 fps would
                    // otherwise have wrapped to 0.
                    Assert.Equal(11, c.CurIndex);
                }
            });
        }

        [Fact]
        public void FrameNavigationIsBoundedAndActsOnTheSelectedCell()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                    PicItemControl a = Cell(t, 0, 0), b = Cell(t, 1, 0);
                    // No cell is selected yet, so Next changes nothing.
                    t.Next();
                    Assert.Equal(0, a.CurIndex);
                    t.SingleSelect(0);
                    // Pre at frame 0 stays at 0, and Next at the last frame stays at 11: stepping
                    // is clamped, not wrapped.
                    t.Pre();
                    Assert.Equal(0, a.CurIndex);
                    t.Next();
                    Assert.Equal(1, a.CurIndex);
                    t.Last();
                    Assert.Equal(11, a.CurIndex);
                    t.Next();
                    Assert.Equal(11, a.CurIndex);
                    t.GoTo(5);
                    Assert.Equal(5, a.CurIndex);
                    Assert.Equal("6/12", Num(a));
                    // The cell shows the very image object the table returns for series 0, frame
                    // 5.
                    Assert.Same(t.GetImgsAt(0, 5), Find<PictureBox>(a).Image);
                    // GoTo clamps out-of-range frames: 99 becomes 11 (the last of 12) and -3
                    // becomes 0.
                    t.GoTo(99);
                    Assert.Equal(11, a.CurIndex);
                    t.GoTo(-3);
                    Assert.Equal(0, a.CurIndex);
                    t.GoTo(4);
                    t.First();
                    Assert.Equal(new[] { 0, 0 }, new[] { a.CurIndex, b.CurIndex });
                }
            });
        }

        [Fact]
        public void ClickFocusesOneCellAndCheckBoxesFollowSelectedIndex()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    // This is a 2×2 grid over three series, so cell (1,1) is series index 3, which
                    // lies past the end.
                    var t = Open(form, 2, 2, "grey.dcm", "rgb.dcm", "g16.dcm");
                    PicItemControl a = Cell(t, 0, 0), b = Cell(t, 1, 0), d = Cell(t, 1, 1);
                    int clicks = 0;
                    t.Click += (s, e) => clicks++;
                    // A click on the picture inside cell b reaches the table's own Click event
                    // exactly once and focuses series 1.
                    Raise(Find<PictureBox>(b), "OnClick");
                    Assert.Equal(1, clicks);
                    Assert.True(t.GetSelectIndex(out int idx));
                    Assert.Equal(1, idx);
                    Assert.Same(b, t.GetSelectControl());
                    Assert.NotEqual(a.BackColor, b.BackColor);
                    // a cell past the end takes the focus away and holds none
                    Raise(Find<PictureBox>(d), "OnClick");
                    Assert.Null(t.GetSelectControl());
                    t.SingleSelect(0);
                    Assert.Equal(new[] { true, false }, new[] { a.IsSelected, b.IsSelected });
                    t.UnSelectAll();
                    Assert.False(t.GetSelectIndex(out idx));
                    Assert.Null(t.GetSelectControl());

                    // a user click on the check box, then Check: one entry
                    Raise(Find<CheckBox>(b), "OnClick");
                    Assert.Equal(new[] { 1 }, t.SelectedIndex);
                    // Check(true) on a box that is already checked adds no second entry to
                    // SelectedIndex.
                    b.Check(true);
                    Assert.Equal(new[] { 1 }, t.SelectedIndex);
                    // the page: cell 3 lies past the end and is not checked
                    t.CheckBoxSelect(0, 3);
                    Assert.Equal(new[] { 0, 1, 2 }, t.SelectedIndex.OrderBy(i => i));
                    Assert.True(Find<CheckBox>(a).Checked);
                    Assert.False(Find<CheckBox>(d).Checked);
                    // A second click on b's box unchecks it and removes 1, leaving 0 and 2.
                    Raise(Find<CheckBox>(b), "OnClick");
                    Assert.Equal(new[] { 0, 2 }, t.SelectedIndex.OrderBy(i => i));
                    // Assigning SelectedIndex drives the boxes too: an empty list unchecks them
                    // all, and {2} checks the box of cell (0,1).
                    t.SelectedIndex = new List<int>();
                    Assert.False(Find<CheckBox>(a).Checked);
                    t.SelectedIndex = new List<int> { 2 };
                    Assert.True(Find<CheckBox>(Cell(t, 0, 1)).Checked);
                }
            });
        }

        [Fact]
        public void LongSeriesAreReadOnDemandShortOnesCachedWhole()
        {
            // StaticConfig.threshold is static and shared by every test, so its value is saved
            // here and restored in finally.
            int saved = StaticConfig.threshold;
            try
            {
                Ui.Run(() =>
                {
                    using (var form = new Form())
                    using (var mark = new Bitmap(4, 4))
                    {
                        // The threshold is set before Open so the list loads with it: grey.dcm (12
                        // frames) is at or above 5 and is read on demand, while rgb.dcm (3 frames)
                        // is below it and cached whole.
                        StaticConfig.threshold = 5;
                        var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                        Assert.Equal(12, t.GetPicCoutAt(0));
                        t.SingleSelect(0);
                        t.GoTo(3);
                        Assert.Equal(new Size(32, 32), Find<PictureBox>(Cell(t, 0, 0)).Image.Size);
                        // A series read on demand has no cached list, so Imgs[0] is null while
                        // frame 3 is still shown at 32×32.
                        Assert.Null(t.Imgs[0]);
                        t.SetImgsAt(0, 3, mark);
                        // For the on-demand series, storing frame 3 is not kept and the next read
                        // gives another image, yet frame 0 keeps the stored bitmap.
                        Assert.NotSame(mark, t.GetImgsAt(0, 3));
                        t.SetImgsAt(0, 0, mark);
                        Assert.Same(mark, t.GetImgsAt(0, 0));

                        Assert.Equal(3, t.GetPicCoutAt(1));
                        Assert.NotNull(t.GetImgsAt(1, 1));
                        // For the cached series, all 3 frames are held in Imgs[1], and SetImgsAt
                        // replaces the entry.
                        Assert.Equal(3, t.Imgs[1].Count);
                        t.SetImgsAt(1, 2, mark);
                        Assert.Same(mark, t.GetImgsAt(1, 2));
                    }
                });
            }
            finally { StaticConfig.threshold = saved; }
        }

        [Fact]
        public void DoubleClickOpensTheSeriesAlone()
        {
            int saved = StaticConfig.threshold;
            try
            {
                Ui.Run(() =>
                {
                    using (var form = new Form())
                    {
                        var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                        // With the saved threshold, a double-click on cell 1 focuses it and opens
                        // one SingleDicomForm without blocking.
                        Raise(Find<PictureBox>(Cell(t, 1, 0)), "OnDoubleClick");
                        Assert.Same(Cell(t, 1, 0), t.GetSelectControl());
                        // Single() fails unless exactly one such window is open; closing it keeps
                        // it from affecting later tests.
                        Application.OpenForms.OfType<SingleDicomForm>().Single().Close();
                    }
                });
                // at or above the threshold the window opens modally on the list item
                var seen = Ui.Modal(() =>
                {
                    using (var form = new Form())
                    {
                        var t = Open(form, 1, 1, "grey.dcm");
                        // The threshold is raised after Open and the series has 12 frames, so the
                        // test expects the threshold to be checked when the double-click happens.
                        StaticConfig.threshold = 12;
                        Raise(Find<PictureBox>(Cell(t, 0, 0)), "OnDoubleClick");
                    }
                });
                // Exactly one entry is expected from the modal run, beginning with the text
                // checked next.
                Assert.Single(seen);
                Assert.StartsWith("图片浏览", seen[0]);
            }
            finally { StaticConfig.threshold = saved; }
        }

        [Fact]
        public void TooltipShowsTheChosenTags()
        {
            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var t = Open(form, 1, 2, "grey.dcm");
                    // The tags are DICOM Patient's Name and Modality. Each line of a tooltip is
                    // the tag's name, a colon and the file's value, with lines joined by CRLF.
                    t.Textt = new List<string> { "(0010,0010)", "(0008,0060)" };
                    t.GetSelectControl();
                    // The tooltip is a private field, so it is read by reflection, and the tip is
                    // looked up on the cell's PictureBox.
                    var tips = typeof(PicItemControl).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance);
                    string Tip(PicItemControl c) => ((ToolTip)tips.GetValue(c)).GetToolTip(Find<PictureBox>(c));
                    Assert.Equal("Patient's Name: ZHANG^SAN\r\nModality: XA", Tip(Cell(t, 0, 0)));
                    // The second cell has no series, so its tooltip is empty.
                    Assert.Equal("", Tip(Cell(t, 1, 0)));
                }
            });
        }

        [Fact]
        public void PrintAddsFramesToOneSheet()
        {
            try
            {
                Ui.Run(() =>
                {
                    using (var form = new Form())
                    {
                        var t = Open(form, 1, 2, "grey.dcm", "rgb.dcm");
                        Cell(t, 0, 0).GoTo(2);
                        // The first item of a cell's picture context menu adds that cell's current
                        // frame to the static PicItemControl.PrintArray.
                        Find<PictureBox>(Cell(t, 0, 0)).ContextMenuStrip.Items[0].PerformClick();
                        Find<PictureBox>(Cell(t, 1, 0)).ContextMenuStrip.Items[0].PerformClick();
                        Assert.Equal(2, PicItemControl.PrintArray.Count);
                        // The sheet holds a copy, not the table's frame object. The sizes (32×32
                        // from grey.dcm, 16×16 from rgb.dcm) show that one frame comes from each
                        // cell, in click order.
                        Assert.NotSame(t.GetImgsAt(0, 2), PicItemControl.PrintArray[0]);
                        Assert.Equal(new Size(32, 32), PicItemControl.PrintArray[0].Size);
                        Assert.Equal(new Size(16, 16), PicItemControl.PrintArray[1].Size);
                        // Two images were added, yet only one print window is open.
                        Assert.Equal(new[] { 2, 1 }, new[] { ImagePrintForm.printimagenumber, ImagePrintForm.printformopen });
                        Assert.Single(Application.OpenForms.OfType<ImagePrintForm>());
                    }
                });
            }
            finally
            {
                Ui.Run(() =>
                {
                    // PrintArray and both counters are static, so they are emptied and any print
                    // window closed even when an assertion failed.
                    foreach (var f in Application.OpenForms.OfType<ImagePrintForm>().ToList()) f.Close();
                    PicItemControl.PrintArray.Clear();
                    ImagePrintForm.printimagenumber = 0;
                    ImagePrintForm.printformopen = 0;
                });
            }
        }
    }
}
