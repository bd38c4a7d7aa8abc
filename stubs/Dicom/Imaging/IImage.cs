// Stand-in for fo-dicom 4.x's IImage and its AsClonedBitmap() extension (Dicom.Imaging.ImageExtensions).
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Dicom.Imaging
{
    public interface IImage
    {
    }

    /// <summary>A rendered frame: rows of BGR bytes without padding.</summary>
    internal sealed class RenderedImage : IImage
    {
        internal int Width, Height;
        internal byte[] Bgr;
    }

    public static class ImageExtensions
    {
        /// <summary>A new 24bpp RGB bitmap of the rendered frame.</summary>
        public static Bitmap AsClonedBitmap(this IImage image)
        {
            var frame = (RenderedImage)image;
            var bmp = new Bitmap(frame.Width, frame.Height, PixelFormat.Format24bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < frame.Height; y++)
                Marshal.Copy(frame.Bgr, y * frame.Width * 3, data.Scan0 + y * data.Stride, frame.Width * 3);
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
