// Stand-in for fo-dicom 4.x's DicomUID: the name is the one GDCM knows (gdcm.UIDs), else "Unknown".
namespace Dicom
{
    public class DicomUID
    {
        private DicomUID(string uid, string name)
        {
            UID = uid;
            Name = name;
        }

        public string UID { get; private set; }

        public string Name { get; private set; }

        public static DicomUID Parse(string s)
        {
            using (var uids = new gdcm.UIDs())
            {
                return new DicomUID(s, uids.SetFromUID(s) ? uids.GetName() : "Unknown");
            }
        }

        public override string ToString()
        {
            return UID;
        }
    }
}
