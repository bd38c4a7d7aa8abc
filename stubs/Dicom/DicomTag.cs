// Stand-in for fo-dicom 4.x's DicomTag and DicomDictionaryEntry: names from GDCM's public dictionary.
namespace Dicom
{
    public class DicomTag
    {
        private DicomDictionaryEntry _entry;

        public DicomTag(ushort group, ushort element)
        {
            Group = group;
            Element = element;
        }

        public ushort Group { get; private set; }

        public ushort Element { get; private set; }

        public DicomDictionaryEntry DictionaryEntry
        {
            get
            {
                if (_entry == null)
                {
                    string name = gdcm.Global.GetInstance().GetDicts().GetDictEntry(new gdcm.Tag(Group, Element)).GetName();
                    _entry = new DicomDictionaryEntry(string.IsNullOrEmpty(name) ? "Unknown" : name);
                }
                return _entry;
            }
        }

        public override string ToString()
        {
            return string.Format("({0:X4},{1:X4})", Group, Element);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DicomTag;
            return other != null && other.Group == Group && other.Element == Element;
        }

        public override int GetHashCode()
        {
            return (Group << 16) | Element;
        }

        public static bool operator ==(DicomTag a, DicomTag b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(DicomTag a, DicomTag b)
        {
            return !(a == b);
        }
    }

    public class DicomDictionaryEntry
    {
        internal DicomDictionaryEntry(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
