// Stand-in for fo-dicom 4.x's DicomFile: reads through GDCM (libgdcm-cil).
using System.IO;

namespace Dicom
{
    public class DicomFile
    {
        static DicomFile()
        {
            // GDCM writes its warnings (no spacing, no orientation...) to stderr; fo-dicom stays quiet.
            gdcm.Trace.WarningOff();
            gdcm.Trace.ErrorOff();
        }

        public DicomFile()
        {
            Dataset = new DicomDataset();
        }

        public DicomDataset Dataset { get; protected set; }

        /// <summary>Reads the file; throws when GDCM cannot read it as DICOM.</summary>
        public static DicomFile Open(string fileName)
        {
            using (var reader = new gdcm.Reader())
            {
                reader.SetFileName(fileName);
                if (!reader.Read())
                    throw new IOException("Unable to read DICOM file " + fileName);
                var file = new DicomFile();
                file.Dataset = new DicomDataset(reader.GetFile().GetDataSet(), fileName);
                return file;
            }
        }
    }
}
