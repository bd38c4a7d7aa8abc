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
    /// <summary>
    /// The single-series window: PictureBoxTable (grid) beside PictureBoxList (thumbnails).
    /// </summary>
    public class SingleDicomFormTests
    {
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Calls a control's protected OnXxx, as Windows does for a user's click, wheel, etc.</summary>
        internal static void Raise(Control c, string onMethod, EventArgs e)
        {
            c.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>Image i is one solid colour, so a cell shows which image it holds.</summary>
        internal static Color Colour(int i)
        {
            return Color.FromArgb(8 * i, 100, 255 - 8 * i);
        }

        internal static List<Image> Images(int n)
        {
            var list = new List<Image>();
            for (int i = 0; i < n; i++)
            {
                var b = new Bitmap(40, 30);
                using (var g = Graphics.FromImage(b)) g.Clear(Colour(i));
                list.Add(b);
            }
            return list;
        }

        /// <summary>Rectangle of the n-th cell of the page (cells are equal shares).</summary>
        internal static Rectangle CellRect(PictureBoxTable t, int n)
        {
            var p = t.tableLayoutPanel1;
            int w = p.Width / p.ColumnCount, h = p.Height / p.RowCount;
            return new Rectangle(n % p.ColumnCount * w, n / p.ColumnCount * h, w, h);
        }

        /// <summary>The table as drawn: its centre pixel of cell n, or the pixel 1 px inside its left edge (the selection frame).</summary>
        internal static Color Pixel(PictureBoxTable t, int n, bool frame = false)
        {
            var p = t.tableLayoutPanel1;
            using (var bmp = new Bitmap(p.Width, p.Height))
            {
                p.DrawToBitmap(bmp, new Rectangle(0, 0, p.Width, p.Height));
                var r = CellRect(t, n);
                return bmp.GetPixel(frame ? r.Left + 1 : r.Left + r.Width / 2, r.Top + r.Height / 2);
            }
        }

        internal static void ClickCell(PictureBoxTable t, int n)
        {
            var r = CellRect(t, n);
            Raise(t.tableLayoutPanel1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0));
        }

        private static void Shows(PictureBoxTable t, int cell, int image)
        {
            Assert.Equal(Colour(image).ToArgb(), Pixel(t, cell).ToArgb());
        }

        /// <summary>Opened as PicTable.OpenSingleDicom opens a short series: modeless, with its images.</summary>
        private static List<string> WithForm(int count, Action<SingleDicomForm, PictureBoxTable> test, Action<Form> answer = null)
        {
            return Ui.Modal(() =>
            {
                using (var f = new SingleDicomForm(Images(count), null))
                {
                    f.Show();
                    Application.DoEvents();
                    test(f, Field<PictureBoxTable>(f, "pictureBoxTable1"));
                    f.Close();
                }
            }, answer);
        }

        private static void Wheel(Form f, int delta)
        {
            Raise(f, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
        }

        [Fact]
        public void LayoutButtonsSetTheGrid()
        {
            WithForm(30, (f, t) =>
            {
                Assert.Equal(1, t.tableLayoutPanel1.RowCount * t.tableLayoutPanel1.ColumnCount);
                Field<Button>(f, "btn2X3").PerformClick();
                Assert.Equal(2, t.tableLayoutPanel1.RowCount);
                Assert.Equal(3, t.tableLayoutPanel1.ColumnCount);
                Shows(t, 0, 0);
                Shows(t, 5, 5);
            });
        }

        [Fact]
        public void WheelPagesTheTable()
        {
            WithForm(30, (f, t) =>
            {
                Field<Button>(f, "btn2X2").PerformClick();
                Wheel(f, 120);
                Assert.Equal(4, t.Index);
                Shows(t, 0, 4);
                Wheel(f, -120);
                Assert.Equal(0, t.Index);
                Shows(t, 3, 3);
            });
        }

        [Fact]
        public void PagingStopsAtBothEnds()
        {
            WithForm(10, (f, t) =>
            {
                Field<Button>(f, "btn2X2").PerformClick();
                Wheel(f, -120);
                Assert.Equal(0, t.Index);
                Wheel(f, 120);
                Wheel(f, 120);
                Assert.Equal(8, t.Index);
                // The last page shows images 8 and 9; a further page down stays there.
                Wheel(f, 120);
                Assert.Equal(8, t.Index);
                Shows(t, 1, 9);
            });
        }

        [Fact]
        public void TrackBarMovesTableAndListTogether()
        {
            WithForm(30, (f, t) =>
            {
                var bar = Field<TrackBar>(f, "trackBar1");
                var list = Field<PictureBoxList>(f, "pictureBoxList1");
                Assert.Equal(30, bar.Maximum);
                bar.Value = 7;
                Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(6, t.Index);
                Assert.Equal(6, list.Index);
                Shows(t, 0, 6);
                // The lowest value is image 0, not -1.
                bar.Value = bar.Minimum;
                Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(0, t.Index);
                Shows(t, 0, 0);
            });
        }

        private static PictureBoxListItem Row(PictureBoxList list, int row)
        {
            return (PictureBoxListItem)Field<TableLayoutPanel>(list, "tableLayoutPanel1").GetControlFromPosition(0, row);
        }

        [Fact]
        public void ThumbnailClickMovesTheTable()
        {
            WithForm(30, (f, t) =>
            {
                var list = Field<PictureBoxList>(f, "pictureBoxList1");
                Assert.True(Field<TableLayoutPanel>(list, "tableLayoutPanel1").RowCount >= 2);
                Field<Button>(list, "btnNext").PerformClick();
                Raise(Field<PictureBox>(Row(list, 1), "pictureBox1"), "OnClick", EventArgs.Empty);
                Assert.Equal(2, t.Index);
                Shows(t, 0, 2);
                Assert.True(Row(list, 1).IsSelected);
                Assert.False(Row(list, 0).IsSelected);
            });
        }

        [Fact]
        public void ListButtonsPageTheThumbnails()
        {
            WithForm(30, (f, t) =>
            {
                var list = Field<PictureBoxList>(f, "pictureBoxList1");
                int rows = Field<TableLayoutPanel>(list, "tableLayoutPanel1").RowCount;
                Func<string> first = () => Field<Label>(Row(list, 0), "lblNum").Text;
                Assert.Equal("1/30", first());
                Field<Button>(list, "btnNext").PerformClick();
                Assert.Equal("2/30", first());
                Field<Button>(list, "btnPageDown").PerformClick();
                Assert.Equal((2 + rows) + "/30", first());
                Field<Button>(list, "btnPre").PerformClick();
                Assert.Equal((1 + rows) + "/30", first());
                Field<Button>(list, "btnPageUp").PerformClick();
                Assert.Equal("1/30", first());
                Assert.Same(list.Imgs[0], Row(list, 0).Img);
            });
        }

        [Fact]
        public void SelectAllAndNone()
        {
            WithForm(30, (f, t) =>
            {
                Field<Button>(f, "btn2X2").PerformClick();
                Field<Button>(f, "btnSelectAll").PerformClick();
                Assert.Equal(30, t.SelectedIndex.Count);
                Assert.Equal(Color.Red.ToArgb(), Pixel(t, 3, true).ToArgb());
                Field<Button>(f, "btnUnSelectAll").PerformClick();
                Assert.Empty(t.SelectedIndex);
                Assert.NotEqual(Color.Red.ToArgb(), Pixel(t, 3, true).ToArgb());
            });
        }

        [Fact]
        public void SaveWritesTheSelectedImages()
        {
            string dir = TestData.NewDir();
            string name = Path.Combine(dir, "scan");
            bool asked = false;
            // The first window is the file dialog (Mono's: name typed into its editable box, then
            // Save); the next is the message.
            var seen = WithForm(30, (f, t) =>
            {
                Field<Button>(f, "btn2X2").PerformClick();
                ClickCell(t, 1);
                ClickCell(t, 3);
                ClickCell(t, 0);
                ClickCell(t, 0);
                Assert.Equal(new[] { 1, 3 }, t.SelectedIndex);
                Field<Button>(f, "btnSaveAll").PerformClick();
            }, m =>
            {
                if (asked) { m.Close(); return; }
                asked = true;
                m.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
                m.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            Assert.Equal(new[] { "scan_002.jpg", "scan_004.jpg" }, Array.ConvertAll(Directory.GetFiles(dir), Path.GetFileName));
            using (var img = Image.FromFile(name + "_004.jpg"))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
                Assert.InRange(((Bitmap)img).GetPixel(20, 15).B, 255 - 24 - 8, 255 - 24 + 8);
            }
            Assert.Contains(seen, s => s.Contains("保存成功！"));
        }
    }
}
