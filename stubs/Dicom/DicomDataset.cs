// Stand-in for fo-dicom 4.x's DicomDataset: the items GDCM read from a file, in tag order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dicom
{
    public class DicomDataset : IEnumerable<DicomItem>
    {
        private readonly List<DicomItem> _items = new List<DicomItem>();

        public DicomDataset()
        {
        }

        internal DicomDataset(gdcm.DataSet ds, string fileName)
        {
            FileName = fileName;
            Encoding encoding = GetEncoding(ds);
            var it = new gdcm.CSharpDataSet(ds);
            for (it.Start(); !it.IsAtEnd(); it.Next())
            {
                gdcm.DataElement de = it.GetCurrent();
                gdcm.Tag t = de.GetTag();
                var tag = new DicomTag(t.GetGroup(), t.GetElement());
                DicomVR vr = DicomVR.Find(gdcm.VR.GetVRString(de.GetVR()))
                    ?? DicomVR.Find(gdcm.VR.GetVRString(gdcm.Global.GetInstance().GetDicts().GetDictEntry(t).GetVR()))
                    ?? DicomVR.UN;
                if (vr == DicomVR.SQ)
                {
                    // Sequences are stored here without their items, whereas fo-dicom's
                    // DicomSequence holds the nested datasets.
                    _items.Add(new DicomSequence(tag));
                    continue;
                }
                gdcm.ByteValue bv = de.GetByteValue();
                var data = new byte[bv == null ? 0 : (uint)bv.GetLength()];
                if (data.Length > 0)
                    bv.GetBuffer(data, (uint)data.Length);
                _items.Add(new DicomElement(tag, vr, data, encoding));
            }
        }

        /// <summary>The file the dataset was read from (DicomImage decodes the pixels from it).</summary>
        internal string FileName { get; private set; }

        /// <summary>Decoded pixel data, read on first use by DicomImage.</summary>
        internal Imaging.PixelBuffer Pixels { get; set; }

        public bool Contains(DicomTag tag)
        {
            return _items.Any(i => i.Tag.Equals(tag));
        }

        internal string[] GetValues(ushort group, ushort element)
        {
            var e = _items.FirstOrDefault(i => i.Tag.Group == group && i.Tag.Element == element) as DicomElement;
            return e == null ? new string[0] : e.Get<string[]>();
        }

        public IEnumerator<DicomItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // Specific Character Set (0008,0005): UTF-8 and GB18030 as named, anything else as Latin-1.
        private static Encoding GetEncoding(gdcm.DataSet ds)
        {
            var tag = new gdcm.Tag(0x0008, 0x0005);
            gdcm.ByteValue bv = ds.FindDataElement(tag) ? ds.GetDataElement(tag).GetByteValue() : null;
            string charset = bv == null ? "" : bv.GetPointer() ?? "";
            // Only these names are told apart here; fo-dicom recognises many more character set
            // terms, which this stub decodes as Latin-1.
            if (charset.Contains("192"))
                return Encoding.UTF8;
            if (charset.Contains("GB18030") || charset.Contains("GBK"))
                return Encoding.GetEncoding("GB18030");
            return Encoding.GetEncoding("ISO-8859-1");
        }
    }
}
