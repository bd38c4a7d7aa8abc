// Stand-in for fo-dicom 4.x's DicomItem (and DicomSequence, whose items are not read).
namespace Dicom
{
    public abstract class DicomItem
    {
        protected DicomItem(DicomTag tag)
        {
            Tag = tag;
        }

        public DicomTag Tag { get; protected set; }

        public abstract DicomVR ValueRepresentation { get; }
    }

    public class DicomSequence : DicomItem
    {
        public DicomSequence(DicomTag tag) : base(tag)
        {
        }

        public override DicomVR ValueRepresentation
        {
            get { return DicomVR.SQ; }
        }
    }
}
