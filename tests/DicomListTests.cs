using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    public class DicomListTests
    {
        private static DicomList ListOf(params string[] files)
        {
            var list = new DicomList();
            foreach (string file in files)
                list.Add(new DicomListItem { FileName = file, Name = "ZHANG^SAN", PatientId = "P001" });
            return list;
        }

        [Fact]
        public void CoversAndCountsKeepGoingPastAnUnreadableFile()
        {
            string text = Path.Combine(TestData.NewDir(), "not-dicom.dcm");
            File.WriteAllText(text, "not a DICOM file");
            List<int> counts;
            // The second file cannot be read, yet it still takes a slot, so indexes keep matching
            // the files.
            List<Image> covers = ListOf(TestData.File("grey.dcm"), text).GetCoverImageList(false, out counts);

            // The unreadable file counts 0 frames and has a null cover, and the first file's
            // results are unaffected.
            Assert.Equal(new[] { 12, 0 }, counts);
            Assert.Equal(new Size(32, 32), covers[0].Size);
            Assert.Null(covers[1]);
        }

        [Fact]
        public void FramesOfAGreySeriesMatchTheFile()
        {
            DicomList list = ListOf(TestData.File("grey.dcm"));
            List<Image> frames = list.GetImageListAt(0, false);

            Assert.Equal(12, frames.Count);
            // Pixel (x,y) of frame f is (x*8+f*16)%256; without a window each frame's min/max (0..248)
            // is stretched to 0..255.
            foreach (int f in new[] { 0, 1, 11 })
                foreach (int x in new[] { 0, 3, 31 })
                    Assert.Equal((x * 8 + f * 16) % 256 * 255 / 248, ((Bitmap)frames[f]).GetPixel(x, 7).R);
            // Frames 0 and 1 differ at the same pixel, so the list is not one frame repeated.
            Assert.NotEqual(((Bitmap)frames[0]).GetPixel(3, 7), ((Bitmap)frames[1]).GetPixel(3, 7));
            // Worked: x=3, f=5 gives 24+80=104, and 104*255/248 truncates to 106. Row 0 works
            // because the value does not depend on y.
            Assert.Equal((3 * 8 + 5 * 16) % 256 * 255 / 248, ((Bitmap)list.GetImageAt(0, 5, false)).GetPixel(3, 0).R);

            // With the information drawn on it the frame changes, and keeps its size.
            var info = (Bitmap)list.GetImageAt(0, 5, true);
            Assert.Equal(new Size(32, 32), info.Size);
            // One differing pixel is enough, since the drawn information need not cover the whole
            // frame.
            Assert.Contains(Enumerable.Range(0, 32 * 32), i => info.GetPixel(i % 32, i / 32) != ((Bitmap)frames[5]).GetPixel(i % 32, i / 32));
        }

        [Fact]
        public void ColourFramesAndTheWindowOf16BitData()
        {
            DicomList list = ListOf(TestData.File("rgb.dcm"), TestData.File("g16.dcm"));
            List<Image> rgb = list.GetImageListAt(0, false);

            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() },
                rgb.Select(img => ((Bitmap)img).GetPixel(8, 8).ToArgb()));
            // g16: pixel (x,y) is x*256; the window 8192/16384 maps it to x*256*255/16384 (the min/max would give x*17).
            var g16 = (Bitmap)list.GetImageAt(1, 0, false);
            // Integer division truncates: x=1 gives 256*255/16384 = 3, and x=15 gives
            // 3840*255/16384 = 59.
            Assert.Equal(new[] { 0, 3, 59 }, new[] { 0, 1, 15 }.Select(x => (int)g16.GetPixel(x, 4).R));
        }
    }
}
