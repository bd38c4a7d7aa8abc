// SKELETON - to be replaced by the AForge.Video.FFMPEG stand-in on ffmpeg.
using System;
using System.Drawing;
namespace AForge.Video.FFMPEG
{
    public enum VideoCodec { Default = -1, MPEG4 = 0 }
    public class VideoFileWriter
    {
        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec) { throw new NotImplementedException(); }
        public void WriteVideoFrame(Bitmap frame) { }
        public void Close() { }
    }
}
