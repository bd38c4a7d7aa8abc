// Stand-in for fo-dicom 4.x's DicomElement: one element's values, decoded from the bytes GDCM read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Dicom
{
    public class DicomElement : DicomItem
    {
        // Binary VRs: value size and how one value at an offset becomes text (little endian).
        private static readonly Dictionary<string, Tuple<int, Func<byte[], int, string>>> Binary =
            new Dictionary<string, Tuple<int, Func<byte[], int, string>>>
            {
                { "OB", Tuple.Create<int, Func<byte[], int, string>>(1, (b, i) => b[i].ToString()) },
                { "UN", Tuple.Create<int, Func<byte[], int, string>>(1, (b, i) => b[i].ToString()) },
                { "US", Tuple.Create<int, Func<byte[], int, string>>(2, (b, i) => BitConverter.ToUInt16(b, i).ToString()) },
                { "OW", Tuple.Create<int, Func<byte[], int, string>>(2, (b, i) => BitConverter.ToUInt16(b, i).ToString()) },
                { "SS", Tuple.Create<int, Func<byte[], int, string>>(2, (b, i) => BitConverter.ToInt16(b, i).ToString()) },
                { "UL", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => BitConverter.ToUInt32(b, i).ToString()) },
                { "OL", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => BitConverter.ToUInt32(b, i).ToString()) },
                { "SL", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => BitConverter.ToInt32(b, i).ToString()) },
                { "FL", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => BitConverter.ToSingle(b, i).ToString(CultureInfo.InvariantCulture)) },
                { "OF", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => BitConverter.ToSingle(b, i).ToString(CultureInfo.InvariantCulture)) },
                { "FD", Tuple.Create<int, Func<byte[], int, string>>(8, (b, i) => BitConverter.ToDouble(b, i).ToString(CultureInfo.InvariantCulture)) },
                { "OD", Tuple.Create<int, Func<byte[], int, string>>(8, (b, i) => BitConverter.ToDouble(b, i).ToString(CultureInfo.InvariantCulture)) },
                { "AT", Tuple.Create<int, Func<byte[], int, string>>(4, (b, i) => new DicomTag(BitConverter.ToUInt16(b, i), BitConverter.ToUInt16(b, i + 2)).ToString()) },
            };

        private readonly DicomVR _vr;
        private readonly string[] _values;

        internal DicomElement(DicomTag tag, DicomVR vr, byte[] data, Encoding encoding) : base(tag)
        {
            _vr = vr;
            Tuple<int, Func<byte[], int, string>> binary;
            if (Binary.TryGetValue(vr.Code, out binary))
            {
                _values = new string[data.Length / binary.Item1];
                for (int i = 0; i < _values.Length; i++)
                    _values[i] = binary.Item2(data, i * binary.Item1);
            }
            else
            {
                string text = encoding.GetString(data).TrimEnd('\0', ' ');
                bool single = vr == DicomVR.LT || vr == DicomVR.ST || vr == DicomVR.UT;
                _values = text.Length == 0 ? new string[0]
                    : single ? new[] { text }
                    : text.Split('\\').Select(v => v.Trim('\0', ' ')).ToArray();
            }
        }

        public override DicomVR ValueRepresentation
        {
            get { return _vr; }
        }

        /// <summary>Number of values.</summary>
        public int Count
        {
            get { return _values.Length; }
        }

        /// <summary>string[] (all values), string (one value; -1 = all joined by '\') or DicomUID.</summary>
        public T Get<T>(int item = -1)
        {
            // This stub supports only string[], string and DicomUID, whereas fo-dicom's Get<T>
            // also converts to numeric and date types; those throw InvalidCastException here.
            object value;
            if (typeof(T) == typeof(string[]))
                value = _values.ToArray();
            else if (typeof(T) == typeof(string))
                value = item < 0 ? string.Join("\\", _values) : _values[item];
            else if (typeof(T) == typeof(DicomUID))
                value = DicomUID.Parse(_values[Math.Max(item, 0)]);
            else
                throw new InvalidCastException("Get<" + typeof(T).Name + "> is not supported by this stand-in");
            return (T)value;
        }
    }
}
