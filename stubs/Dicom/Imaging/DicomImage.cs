// Stand-in for fo-dicom 4.x's DicomImage: frames decoded by GDCM (gdcm.ImageReader), rendered to 8-bit BGR.
namespace Dicom.Imaging
{
    public class DicomImage
    {
        private readonly PixelBuffer _pixels;

        /// <summary>Throws when the dataset's file holds no image GDCM can decode.</summary>
        public DicomImage(DicomDataset dataset, int frame = 0)
        {
            if (dataset.Pixels == null)
                dataset.Pixels = PixelBuffer.Read(dataset);
            _pixels = dataset.Pixels;
        }

        public int NumberOfFrames
        {
            get { return _pixels.Frames; }
        }

        public IImage RenderImage(int frame = 0)
        {
            return _pixels.Render(frame);
        }
    }
}
