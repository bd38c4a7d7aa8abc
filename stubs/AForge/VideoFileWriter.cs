// Stand-in for AForge.Video.FFMPEG's VideoCodec and VideoFileWriter: raw BGR24 frames piped to ffmpeg.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace AForge.Video.FFMPEG
{
    public enum VideoCodec
    {
        Default = -1,
        MPEG4,
        WMV1,
        WMV2,
        MSMPEG4v2,
        MSMPEG4v3,
        H263P,
        FLV1,
        MPEG2,
        Raw,
    }

    public class VideoFileWriter
    {
        // ffmpeg encoder per VideoCodec value; Default lets ffmpeg choose by the file's extension.
        private static readonly string[] Encoders = { "mpeg4", "wmv1", "wmv2", "msmpeg4v2", "msmpeg4", "h263p", "flv", "mpeg2video", "rawvideo" };

        private Process _ffmpeg;
        private Stream _input;
        private readonly StringBuilder _errors = new StringBuilder();
        private int _width, _height;

        /// <summary>
        /// AForge's writer rejects an odd width or height, but this stub accepts any size and
        /// passes it on to ffmpeg.
        /// </summary>
        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec)
        {
            if (!Enum.IsDefined(typeof(VideoCodec), codec))
                throw new ArgumentException("Invalid video codec");
            _width = width;
            _height = height;
            string encoder = codec == VideoCodec.Default ? "" : "-c:v " + Encoders[(int)codec] + " ";
            var info = new ProcessStartInfo("ffmpeg", string.Format(
                "-y -loglevel error -f rawvideo -pix_fmt bgr24 -s {0}x{1} -r {2} -i - {3}\"{4}\"",
                width, height, frameRate, encoder, fileName.Replace("\"", "\\\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            _ffmpeg = Process.Start(info);
            _ffmpeg.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_errors) _errors.AppendLine(e.Data); };
            _ffmpeg.BeginErrorReadLine();
            _input = _ffmpeg.StandardInput.BaseStream;
        }

        /// <summary>Writes the frame's rows as BGR24 (other pixel formats are redrawn first).</summary>
        public void WriteVideoFrame(Bitmap frame)
        {
            if (_ffmpeg == null)
                throw new IOException("The video file is not open");
            if (frame.Width != _width || frame.Height != _height)
                throw new ArgumentException("The frame size differs from the video size");
            Bitmap bmp = frame;
            // This stub redraws every other pixel format into 24 bpp, whereas AForge's writer
            // accepts only 24 or 32 bpp colour and 8 bpp indexed frames and throws on the rest.
            if (frame.PixelFormat != PixelFormat.Format24bppRgb)
            {
                bmp = new Bitmap(_width, _height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(bmp))
                    g.DrawImage(frame, 0, 0, _width, _height);
            }
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var bytes = new byte[_width * _height * 3];
            for (int y = 0; y < _height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, bytes, y * _width * 3, _width * 3);
            bmp.UnlockBits(data);
            if (bmp != frame)
                bmp.Dispose();
            _input.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Ends the input and waits for ffmpeg; throws with its messages when it failed.</summary>
        public void Close()
        {
            if (_ffmpeg == null)
                return;
            Process ffmpeg = _ffmpeg;
            _ffmpeg = null;
            try
            {
                _input.Close();
            }
            catch (IOException)
            {
                // ffmpeg already ended; its exit code tells why.
            }
            ffmpeg.WaitForExit();
            int exitCode = ffmpeg.ExitCode;
            ffmpeg.Dispose();
            if (exitCode != 0)
                lock (_errors)
                    throw new IOException("ffmpeg failed: " + _errors.ToString().Trim());
        }
    }
}
