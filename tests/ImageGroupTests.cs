using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    /// <summary>Imageset, Seleimage, picbox (and picbox2's enlarge): add, delete, move, enlarge.</summary>
    public class ImageGroupTests
    {
        static List<Image> Imgs(int n)
        {
            // Each is a separate Bitmap, so the assertions below tell images apart by reference.
            return Enumerable.Range(0, n).Select(i => (Image)new Bitmap(20 + i, 10)).ToList();
        }

        /// <summary>Shows the control in a form and runs the job; returns the texts of the modal windows seen.</summary>
        static List<string> Host(Func<Control> make, Action<Control> job, Action<Form> answer = null)
        {
            // answer handles any modal window that opens while the job runs. The returned list
            // holds the texts of those windows.
            return Ui.Modal(() =>
            {
                using (var f = new Form { Size = new Size(900, 700) })
                {
                    var c = make();
                    f.Controls.Add(c);
                    f.Show();
                    job(c);
                    f.Close();
                }
            }, answer);
        }

        static PictureBox Box(Control c, string name)
        {
            return (PictureBox)c.Controls.Find(name, true)[0];
        }

        static Image[] Shown(Control c)
        {
            return new[] { "PCI1", "PCI2", "PCI3", "PCI4" }.Select(n => Box(c, n).Image).ToArray();
        }

        static void Click(Control c)
        {
            // A PictureBox has no public PerformClick, so the protected OnClick is called by
            // reflection.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ImagesetShowsGroupMovesAndDeletes()
        {
            var imgs = Imgs(5);
            var seen = Host(() => new Imageset("2026-12-14", imgs), c =>
            {
                Assert.Equal("2026-12-14", c.Controls.Find("Name1", true)[0].Text);
                Assert.Equal(imgs.Take(4), Shown(c));
                // Moving the first image left or the last image right leaves the order unchanged.
                Ui.Menu(Box(c, "PCI1"), "左移");
                Ui.Menu(Box(c, "PCI4"), "右移");
                Assert.Equal(imgs.Take(4), Shown(c));
                // Worked: [0,1,2,3] becomes [0,2,1,3] after PCI3 moves left, then [2,0,1,3] after
                // PCI1 moves right.
                Ui.Menu(Box(c, "PCI3"), "左移");
                Ui.Menu(Box(c, "PCI1"), "右移");
                Assert.Equal(new[] { imgs[2], imgs[0], imgs[1], imgs[3] }, Shown(c));
                // Deleting shifts the later images up one box. PCI4 is left empty and loses its
                // context menu.
                Ui.Menu(Box(c, "PCI2"), "删除");
                Assert.Equal(new[] { imgs[2], imgs[1], imgs[3], null }, Shown(c));
                Assert.Null(Box(c, "PCI4").ContextMenuStrip);
                // The last image moved right into the empty box stays where it is, with its menu.
                Ui.Menu(Box(c, "PCI3"), "右移");
                Assert.Equal(new[] { imgs[2], imgs[1], imgs[3], null }, Shown(c));
                Assert.Null(Box(c, "PCI4").ContextMenuStrip);
            });
            // The only modal window seen comes from giving five images to four boxes.
            Assert.Contains("最多四张", Assert.Single(seen));
        }

        [Fact]
        public void SeleimageAddsMovesAndDeletes()
        {
            var imgs = Imgs(6);
            var seen = Host(() => new Seleimage(), c =>
            {
                var s = (Seleimage)c;
                // The fifth image is refused, and Getimage returns the first four.
                foreach (var img in imgs.Take(5)) s.Addimage(img);
                Assert.Equal(imgs.Take(4), s.Getimage());
                Ui.Menu(Box(c, "PCI1"), "上移");
                Ui.Menu(Box(c, "PCI4"), "下移");
                Assert.Equal(imgs.Take(4), s.Getimage());
                Ui.Menu(Box(c, "PCI3"), "上移");
                Ui.Menu(Box(c, "PCI1"), "下移");
                Assert.Equal(new[] { imgs[2], imgs[0], imgs[1], imgs[3] }, s.Getimage());
                Ui.Menu(Box(c, "PCI2"), "删除");
                Assert.Equal(new[] { imgs[2], imgs[1], imgs[3], null }, Shown(c));
                Ui.Menu(Box(c, "PCI3"), "下移");
                Assert.Equal(new[] { imgs[2], imgs[1], imgs[3], null }, Shown(c));
                // The box freed by the delete takes the new image at the end, and no second
                // warning appears.
                s.Addimage(imgs[5]);
                Assert.Equal(new[] { imgs[2], imgs[1], imgs[3], imgs[5] }, s.Getimage());
            });
            Assert.Contains("最多四张", Assert.Single(seen));
        }

        [Fact]
        public void PicboxStacksAndDeletes()
        {
            string file = Path.Combine(TestData.NewDir(), "a.png");
            using (var b = new Bitmap(30, 30)) b.Save(file);
            var wide = new Bitmap(40, 20);
            var tall = new Bitmap(20, 40);
            Host(() => new picbox(), c =>
            {
                var p = (picbox)c;
                var panel = c.Controls[0];
                p.Addimage(wide);
                p.Addimage(tall);
                p.Addimage(file);
                var boxes = panel.Controls.OfType<PictureBox>().ToList();
                // Every box is as wide as the panel, and its height follows its image: 40x20 gives
                // half the width, 20x40 twice the width.
                Assert.Equal(new[] { panel.Width, panel.Width }, boxes.Take(2).Select(x => x.Width));
                Assert.Equal(new[] { Convert.ToInt32(panel.Width * 0.5), panel.Width * 2 }, boxes.Take(2).Select(x => x.Height));
                // There is a 3 px gap above the first box and between each pair of boxes.
                Assert.Equal(new[] { 3, boxes[0].Bottom + 3, boxes[1].Bottom + 3 }, boxes.Select(x => x.Top));
                // An image added by file name is loaded from the file, so it keeps the file's
                // 30x30 size.
                Assert.Equal(new Size(30, 30), boxes[2].Image.Size);
                Assert.Equal(new[] { wide, tall, boxes[2].Image }, p.Getimage());

                Ui.Menu(boxes[1], "删除");
                boxes = panel.Controls.OfType<PictureBox>().ToList();
                Assert.Equal(new[] { wide, boxes[1].Image }, p.Getimage());
                // After the middle box is deleted, the last box moves up to close the gap.
                Assert.Equal(boxes[0].Bottom + 3, boxes[1].Top);
                // Each box keeps its own image's proportions.
                Assert.Equal(new[] { Convert.ToInt32(panel.Width * 0.5), panel.Width }, boxes.Select(x => x.Height));

                // Reset2 replaces every box with the given list. The same image may appear more
                // than once.
                p.Reset2(new List<Image> { tall, wide, tall });
                Assert.Equal(new Image[] { tall, wide, tall }, p.Getimage());
                Assert.Equal(new[] { panel.Width * 2, Convert.ToInt32(panel.Width * 0.5), panel.Width * 2 }, panel.Controls.OfType<PictureBox>().Select(x => x.Height));
                // Added below the last box while the column is scrolled down.
                ((Panel)panel).AutoScrollPosition = new Point(0, 100);
                p.Addimage(wide);
                boxes = panel.Controls.OfType<PictureBox>().ToList();
                Assert.Equal(boxes[2].Bottom + 3, boxes[3].Top);
            });
        }

        [Fact]
        public void ClickOpensImageEnlarged()
        {
            var imgs = Imgs(2);
            var enlarged = new List<Image>();
            Action<Form> answer = f =>
            {
                enlarged.Add(f.Controls.OfType<PictureBox>().Single().Image);
                f.Close();
            };
            // The Imageset holds one image, so clicking the empty PCI2 opens nothing. This host
            // adds only imgs[0].
            var seen = Host(() => new Imageset("组", imgs.Take(1).ToList()), c => { Click(Box(c, "PCI1")); Click(Box(c, "PCI2")); }, answer);
            seen.AddRange(Host(() => new Seleimage(), c => { ((Seleimage)c).Addimage(imgs[1]); Click(Box(c, "PCI1")); }, answer));
            seen.AddRange(Host(() => new picbox(), c => { ((picbox)c).Addimage(imgs[0]); Click(c.Controls[0].Controls[0]); }, answer));
            // The second child of picbox2's first control shows imgs[1].
            seen.AddRange(Host(() => new picbox2(imgs), c => Click(c.Controls[0].Controls[1]), answer));
            Assert.Equal(new[] { imgs[0], imgs[1], imgs[0], imgs[1] }, enlarged);
            // Each enlarged window's text begins with "图像|".
            Assert.All(seen, s => Assert.StartsWith("图像|", s));
        }
    }
}
