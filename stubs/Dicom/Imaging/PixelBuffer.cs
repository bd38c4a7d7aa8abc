// Part of the fo-dicom 4.x stand-in (no fo-dicom counterpart): all frames of a file as GDCM decodes them
// (gdcm.Image.GetBuffer, so compressed transfer syntaxes decode too), and the rendering of one frame.
using System;
using System.Globalization;
using System.Linq;

namespace Dicom.Imaging
{
    internal sealed class PixelBuffer
    {
        private int _width, _height, _samples, _bits;
        private bool _signed, _planar, _monochrome1;
        private double _slope, _intercept, _center, _windowWidth;
        private byte[] _buffer;

        internal int Frames { get; private set; }

        internal static PixelBuffer Read(DicomDataset dataset)
        {
            if (dataset.FileName == null)
                throw new InvalidOperationException("The dataset was not read from a file");
            using (var reader = new gdcm.ImageReader())
            {
                reader.SetFileName(dataset.FileName);
                if (!reader.Read())
                    throw new InvalidOperationException("No image GDCM can read in " + dataset.FileName);
                gdcm.Image image = reader.GetImage();
                gdcm.PixelFormat format = image.GetPixelFormat();
                var p = new PixelBuffer
                {
                    _width = (int)image.GetColumns(),
                    _height = (int)image.GetRows(),
                    Frames = image.GetNumberOfDimensions() > 2 ? (int)image.GetDimension(2) : 1,
                    _samples = format.GetSamplesPerPixel(),
                    _bits = format.GetBitsAllocated(),
                    _signed = format.GetPixelRepresentation() == 1,
                    _planar = image.GetPlanarConfiguration() == 1,
                    _monochrome1 = image.GetPhotometricInterpretation().GetString().Trim() == "MONOCHROME1",
                    _slope = image.GetSlope(),
                    _intercept = image.GetIntercept(),
                    _center = First(dataset.GetValues(0x0028, 0x1050)),
                    _windowWidth = First(dataset.GetValues(0x0028, 0x1051)),
                    _buffer = new byte[image.GetBufferLength()],
                };
                if (!image.GetBuffer(p._buffer))
                    throw new InvalidOperationException("GDCM cannot decode the pixel data of " + dataset.FileName);
                if (p._samples == 1 ? p._bits != 8 && p._bits != 16 : p._samples != 3 || p._bits != 8)
                    throw new NotSupportedException(string.Format("{0} samples of {1} bits are not rendered", p._samples, p._bits));
                return p;
            }
        }

        private static double First(string[] values)
        {
            double d;
            return values.Length > 0 && double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>
        /// Grey: rescale, then the window (0028,1050/1051) when the file has one, else the frame's min/max; MONOCHROME1 inverted. RGB: both planar configurations.
        /// </summary>
        internal IImage Render(int frame)
        {
            if (frame < 0 || frame >= Frames)
                throw new ArgumentOutOfRangeException("frame");
            int n = _width * _height;
            var bgr = new byte[n * 3];
            if (_samples == 3)
            {
                int start = frame * n * 3;
                for (int i = 0; i < n; i++)
                {
                    int r = _planar ? start + i : start + 3 * i;
                    int step = _planar ? n : 1;
                    bgr[3 * i] = _buffer[r + 2 * step];
                    bgr[3 * i + 1] = _buffer[r + step];
                    bgr[3 * i + 2] = _buffer[r];
                }
            }
            else
            {
                int size = _bits / 8, start = frame * n * size;
                var v = new double[n];
                for (int i = 0; i < n; i++)
                {
                    int o = start + i * size;
                    int raw = size == 1 ? (_signed ? (sbyte)_buffer[o] : _buffer[o])
                        : (_signed ? BitConverter.ToInt16(_buffer, o) : BitConverter.ToUInt16(_buffer, o));
                    v[i] = raw * _slope + _intercept;
                }
                double lo, hi;
                if (_windowWidth > 0)
                {
                    lo = _center - _windowWidth / 2;
                    hi = _center + _windowWidth / 2;
                }
                else
                {
                    lo = v.Min();
                    hi = v.Max();
                }
                for (int i = 0; i < n; i++)
                {
                    double t = hi > lo ? (v[i] - lo) * 255 / (hi - lo) : 0;
                    byte g = (byte)Math.Max(0, Math.Min(255, t));
                    if (_monochrome1)
                        g = (byte)(255 - g);
                    bgr[3 * i] = bgr[3 * i + 1] = bgr[3 * i + 2] = g;
                }
            }
            return new RenderedImage { Width = _width, Height = _height, Bgr = bgr };
        }
    }
}
