// Stand-in for fo-dicom 4.x's DicomVR: one instance per value representation, so == compares codes.
using System.Collections.Generic;

namespace Dicom
{
    public sealed class DicomVR
    {
        private static readonly Dictionary<string, DicomVR> ByCode = new Dictionary<string, DicomVR>();

        public static readonly DicomVR AE = new DicomVR("AE"), AS = new DicomVR("AS"), AT = new DicomVR("AT"),
            CS = new DicomVR("CS"), DA = new DicomVR("DA"), DS = new DicomVR("DS"), DT = new DicomVR("DT"),
            FD = new DicomVR("FD"), FL = new DicomVR("FL"), IS = new DicomVR("IS"), LO = new DicomVR("LO"),
            LT = new DicomVR("LT"), OB = new DicomVR("OB"), OD = new DicomVR("OD"), OF = new DicomVR("OF"),
            OL = new DicomVR("OL"), OW = new DicomVR("OW"), PN = new DicomVR("PN"), SH = new DicomVR("SH"),
            SL = new DicomVR("SL"), SQ = new DicomVR("SQ"), SS = new DicomVR("SS"), ST = new DicomVR("ST"),
            TM = new DicomVR("TM"), UC = new DicomVR("UC"), UI = new DicomVR("UI"), UL = new DicomVR("UL"),
            UN = new DicomVR("UN"), UR = new DicomVR("UR"), US = new DicomVR("US"), UT = new DicomVR("UT");

        private DicomVR(string code)
        {
            Code = code;
            ByCode[code] = this;
        }

        /// <summary>
        /// Only the two-letter code is kept here, whereas fo-dicom's DicomVR also carries a
        /// descriptive name, a maximum length and flags such as IsString.
        /// </summary>
        public string Code { get; private set; }

        /// <summary>The VR for a code such as "US" (GDCM's "US or SS" gives the first); null when unknown.</summary>
        internal static DicomVR Find(string code)
        {
            DicomVR vr;
            return code != null && code.Length >= 2 && ByCode.TryGetValue(code.Substring(0, 2), out vr) ? vr : null;
        }

        public override string ToString()
        {
            return Code;
        }
    }
}
