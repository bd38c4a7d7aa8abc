/*
 * Tests SingleDicomForm, a window that pairs a PictureBoxTable grid with a PictureBoxList of
 * thumbnails, a track bar and layout, selection and save buttons. The fixture images are each one
 * solid colour, so a pixel sampled from the drawn table tells which image a cell shows. Pixel
 * draws the table's panel with DrawToBitmap and samples a cell's centre or left edge. Private
 * controls are reached by field name with Field, and input is simulated by invoking protected
 * OnXxx handlers. WithForm opens the form without blocking inside Ui.Modal, whose optional answer
 * callback handles the dialogs that follow; the long-series test opens the form modally on a list
 * item instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    /// <summary>The single-series window: PictureBoxTable (grid) beside PictureBoxList (thumbnails).</summary>
    public class SingleDicomFormTests
    {
        internal static T Field<T>(object o, string name)
        {
            // Looks the field up on the runtime type, public or not. A wrong name gives null from
            // GetField and fails at GetValue.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Calls a control's protected OnXxx, as a user's click, wheel, etc. does.</summary>
        internal static void Raise(Control c, string onMethod, EventArgs e)
        {
            // The overload is chosen by e's runtime type, so a MouseEventArgs selects
            // OnMouseClick(MouseEventArgs) and not an EventArgs overload.
            c.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>Image i is one solid colour (and has Tag i), so a cell shows which image it holds.</summary>
        internal static Color Colour(int i) => Color.FromArgb(8 * i, 100, 255 - 8 * i);

        internal static List<Image> Images(int n)
        {
            var list = new List<Image>();
            for (int i = 0; i < n; i++)
            {
                // Each image is 40×30 with Tag i. Colour(5), for example, is (40, 100, 215), and
                // indices up to 31 stay distinct and in range.
                var b = new Bitmap(40, 30) { Tag = i };
                using (var g = Graphics.FromImage(b)) g.Clear(Colour(i));
                list.Add(b);
            }
            return list;
        }

        /// <summary>The n-th cell of the page (cells are equal shares).</summary>
        internal static Rectangle CellRect(PictureBoxTable t, int n)
        {
            var p = t.tableLayoutPanel1;
            // Cells are assumed to be equal shares, using integer division. In a 2×2 panel, cell 3
            // is column 3 % 2 = 1 and row 3 / 2 = 1.
            int w = p.Width / p.ColumnCount, h = p.Height / p.RowCount;
            return new Rectangle(n % p.ColumnCount * w, n / p.ColumnCount * h, w, h);
        }

        /// <summary>The table as drawn: the centre pixel of cell n, or (frame) 1 px inside its left edge.</summary>
        internal static int Pixel(PictureBoxTable t, int n, bool frame = false)
        {
            var p = t.tableLayoutPanel1;
            using (var bmp = new Bitmap(p.Width, p.Height))
            {
                p.DrawToBitmap(bmp, new Rectangle(0, 0, p.Width, p.Height));
                var r = CellRect(t, n);
                // The frame sample at Left + 1 falls on a cell's border, where selection is drawn;
                // otherwise the cell's centre pixel is used.
                return bmp.GetPixel(frame ? r.Left + 1 : r.Left + r.Width / 2, r.Top + r.Height / 2).ToArgb();
            }
        }

        internal static void Shows(PictureBoxTable t, int cell, int image) => Assert.Equal(Colour(image).ToArgb(), Pixel(t, cell));

        internal static void ClickCell(PictureBoxTable t, int n)
        {
            var r = CellRect(t, n);
            // The left click goes to the panel at the centre of cell n, so the table works out
            // which cell was hit from the coordinates.
            Raise(t.tableLayoutPanel1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0));
        }

        /// <summary>Opened as PicTable.OpenSingleDicom opens a short series: modeless, with its images.</summary>
        private static List<string> WithForm(int count, Action<SingleDicomForm, PictureBoxTable> test, Action<Form> answer = null)
        {
            return Ui.Modal(() =>
            {
                using (var f = new SingleDicomForm(Images(count), null))
                {
                    f.Show();
                    // DoEvents lets the shown form lay out before the test measures or draws it.
                    Application.DoEvents();
                    test(f, Field<PictureBoxTable>(f, "pictureBoxTable1"));
                    f.Close();
                }
            }, answer);
        }

        private static void Click(object o, string button) => Field<Button>(o, button).PerformClick();

        /// <summary>
        /// Delta 120 is one wheel notch; in these tests a positive delta moves the page forward.
        /// </summary>
        private static void Wheel(Form f, int delta) => Raise(f, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));

        private static PictureBoxListItem Row(PictureBoxList list, int row)
        {
            return (PictureBoxListItem)Field<TableLayoutPanel>(list, "tableLayoutPanel1").GetControlFromPosition(0, row);
        }

        [Fact]
        public void LayoutButtonsSetTheGrid()
        {
            WithForm(30, (f, t) =>
            {
                // The grid starts with a single cell; after 2×3, cell 5 shows image 5.
                Assert.Equal(1, t.tableLayoutPanel1.RowCount * t.tableLayoutPanel1.ColumnCount);
                Click(f, "btn2X3");
                Assert.Equal(new[] { 2, 3 }, new[] { t.tableLayoutPanel1.RowCount, t.tableLayoutPanel1.ColumnCount });
                Shows(t, 0, 0);
                Shows(t, 5, 5);
            });
        }

        [Fact]
        public void WheelPagesTheTableWithinItsImages()
        {
            WithForm(10, (f, t) =>
            {
                Click(f, "btn2X2");
                Wheel(f, 120);
                // On a 2×2 page with 10 images, one notch moves the start from 0 to 4.
                Assert.Equal(4, t.Index);
                Shows(t, 0, 4);
                // The last page (images 8 and 9) stays on a further page down.
                Wheel(f, 120);
                Wheel(f, 120);
                // Two more notches stop at 8, not 12, and cell 1 there shows image 9.
                Assert.Equal(8, t.Index);
                Shows(t, 1, 9);
                Wheel(f, -120);
                Wheel(f, -120);
                Wheel(f, -120);
                // Three notches back go 8, 4, 0, and cell 3 then shows image 3.
                Assert.Equal(0, t.Index);
                Shows(t, 3, 3);
            });
        }

        [Fact]
        public void TrackBarMovesTableAndListTogether()
        {
            WithForm(30, (f, t) =>
            {
                var bar = Field<TrackBar>(f, "trackBar1");
                // The bar's maximum equals the image count and its values are 1-based: value 7
                // puts image 6 at the page start.
                Assert.Equal(30, bar.Maximum);
                bar.Value = 7;
                // Setting Value alone is not what the test checks; the mouse-up that follows is
                // expected to move both the table and the list.
                Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(6, t.Index);
                Assert.Equal(6, Field<PictureBoxList>(f, "pictureBoxList1").Index);
                Shows(t, 0, 6);
                // The lowest value is image 0, not -1.
                bar.Value = bar.Minimum;
                Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Shows(t, 0, 0);
            });
        }

        [Fact]
        public void ThumbnailClickMovesTheTable()
        {
            WithForm(30, (f, t) =>
            {
                var list = Field<PictureBoxList>(f, "pictureBoxList1");
                // One step down the list makes row 1 show image 2, so clicking that row must start
                // the table at 2 and mark only row 1 as selected.
                Click(list, "btnNext");
                Raise(Field<PictureBox>(Row(list, 1), "pictureBox1"), "OnClick", EventArgs.Empty);
                Assert.Equal(2, t.Index);
                Shows(t, 0, 2);
                Assert.Equal(new[] { false, true }, new[] { Row(list, 0).IsSelected, Row(list, 1).IsSelected });
            });
        }

        [Fact]
        public void ListButtonsPageTheThumbnails()
        {
            WithForm(30, (f, t) =>
            {
                var list = Field<PictureBoxList>(f, "pictureBoxList1");
                // rows is the number of thumbnails per page. With 5 rows, the labels read 2/30
                // after Next, 7/30 after page down, 6/30 after Pre and 1/30 after page up.
                int rows = Field<TableLayoutPanel>(list, "tableLayoutPanel1").RowCount;
                var seen = new List<string>();
                foreach (var b in new[] { "btnNext", "btnPageDown", "btnPre", "btnPageUp" })
                {
                    Click(list, b);
                    seen.Add(Field<Label>(Row(list, 0), "lblNum").Text);
                }
                Assert.Equal(new[] { "2/30", (2 + rows) + "/30", (1 + rows) + "/30", "1/30" }, seen);
                // Row 0 holds the very image object at list.Imgs[0], not a copy.
                Assert.Same(list.Imgs[0], Row(list, 0).Img);
            });
        }

        [Fact]
        public void ListOnItsOwnShowsAnItemAndPagesNothingBeforeZero()
        {
            Ui.Run(() =>
            {
                using (var f = new Form())
                {
                    // Given its item before it is shown or sized, as a caller may.
                    var list = new PictureBoxList { Item = new DicomListItem { FileName = TestData.File("grey.dcm") } };
                    // The label is filled as soon as Item is set, before the list is added to a
                    // form.
                    Assert.Equal("1/12", Field<Label>(Row(list, 0), "lblNum").Text);
                    f.Controls.Add(list);
                    f.Show();
                    list.Item = null;
                    // With no item, paging down and stepping forward leave Index at 0.
                    Click(list, "btnPageDown");
                    Click(list, "btnNext");
                    Assert.Equal(0, list.Index);
                    // With no width (a minimised window) the rows are still rebuilt, and the old ones freed.
                    var row = Row(list, 0);
                    list.Width = 0;
                    list.Imgs = Images(3);
                    Assert.True(row.IsDisposed);
                }
            });
        }

        [Fact]
        public void SelectAllAndNone()
        {
            WithForm(30, (f, t) =>
            {
                Click(f, "btn2X2");
                // Select all marks every one of the 30 images, not just the 4 on the page, and
                // draws a red border that the edge sample of cell 3 picks up.
                Click(f, "btnSelectAll");
                Assert.Equal(30, t.SelectedIndex.Count);
                Assert.Equal(Color.Red.ToArgb(), Pixel(t, 3, true));
                Click(f, "btnUnSelectAll");
                Assert.Empty(t.SelectedIndex);
                Assert.NotEqual(Color.Red.ToArgb(), Pixel(t, 3, true));
            });
        }

        [Fact]
        public void SaveWritesTheSelectedImages()
        {
            string dir = TestData.NewDir(), name = Path.Combine(dir, "scan");
            bool asked = false;
            var seen = WithForm(30, (f, t) =>
            {
                Click(f, "btn2X2");
                // Clicking cell 0 twice selects and then deselects it, leaving 1 and 3 in click
                // order.
                foreach (int n in new[] { 1, 3, 0, 0 }) ClickCell(t, n);
                Assert.Equal(new[] { 1, 3 }, t.SelectedIndex);
                // The dialog opens in an empty folder: Mono's dialog deadlocks on a click while it
                // makes thumbnails of the images in the folder it shows.
                ((SaveFileDialog)typeof(SingleDicomForm).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).FileName = Path.Combine(TestData.NewDir(), "x");
                Click(f, "btnSaveAll");
            }, m =>
            {
                // First Mono's file dialog: the name typed into its editable box, then Save.
                if (asked) { m.Close(); return; }
                asked = true;
                m.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
                m.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            // Images 1 and 3 are saved with 1-based suffixes, giving _002 and _004.
            Assert.Equal(new[] { "scan_002.jpg", "scan_004.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(s => s));
            using (var img = Image.FromFile(name + "_004.jpg"))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
                // Image 3 has blue 255 - 8·3 = 231; ±8 allows for JPEG loss.
                Assert.InRange(((Bitmap)img).GetPixel(20, 15).B, 255 - 24 - 8, 255 - 24 + 8);
            }
            Assert.Contains("保存成功！", seen.Last());
        }

        [Fact]
        public void LongSeriesShowsTheFramesOfItsItem()
        {
            // Opened as PicTable opens a series above the threshold: modal, on the list item.
            var item = new DicomListItem { FileName = TestData.File("grey.dcm") };
            var got = new List<int>();
            // The form gets no image list, only the item, so it must read the file's frames
            // itself.
            Ui.Modal(() => new SingleDicomForm(null, item).ShowDialog(), m =>
            {
                var t = Field<PictureBoxTable>(m, "pictureBoxTable1");
                // With 4×4 there are 16 cells for 12 frames, so a page down has nowhere to go and
                // the start stays at 0.
                Click(m, "btn4X4");
                t.PageDown();
                got.AddRange(new[] { t.GetImageCount(), Field<TrackBar>(m, "trackBar1").Maximum, t.Index });
                // Frames 0..11 in the first 12 cells, the rest empty.
                got.AddRange(new[] { 0, 11, 12 }.Select(n => Pixel(t, n) == Color.Black.ToArgb() ? 0 : 1));
                m.Close();
            });
            // Count 12, track bar maximum 12 and start 0, then cells 0 and 11 drawn with a frame
            // while cell 12 stays black.
            Assert.Equal(new[] { 12, 12, 0, 1, 1, 0 }, got);
        }
    }
}
