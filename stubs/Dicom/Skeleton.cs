// SKELETON - to be replaced by the fo-dicom 4.x stand-in on GDCM.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Dicom
{
    public class DicomFile
    {
        public DicomFile() { Dataset = new DicomDataset(); }
        public DicomDataset Dataset { get; private set; }
        public static DicomFile Open(string fileName) { throw new NotImplementedException(); }
    }
    public class DicomDataset : IEnumerable<DicomItem>
    {
        private readonly List<DicomItem> _items = new List<DicomItem>();
        public bool Contains(DicomTag tag) { return false; }
        public IEnumerator<DicomItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public abstract class DicomItem
    {
        public DicomTag Tag { get; protected set; }
        public abstract DicomVR ValueRepresentation { get; }
    }
    public class DicomElement : DicomItem
    {
        public override DicomVR ValueRepresentation { get { return null; } }
        public int Count { get { return 0; } }
        public T Get<T>(int item = -1) { throw new NotImplementedException(); }
    }
    public class DicomDictionaryEntry { public string Name { get; set; } }
    public class DicomTag
    {
        public ushort Group { get; set; }
        public ushort Element { get; set; }
        public DicomDictionaryEntry DictionaryEntry { get { return null; } }
    }
    public class DicomVR { public static readonly DicomVR UI = new DicomVR(); }
    public class DicomUID { public string Name { get { return "Unknown"; } } }
}
namespace Dicom.Imaging
{
    public interface IImage { }
    public static class ImageExtensions { public static Bitmap AsClonedBitmap(this IImage image) { throw new NotImplementedException(); } }
    public class DicomImage
    {
        public DicomImage(DicomDataset dataset, int frame = 0) { }
        public int NumberOfFrames { get { return 0; } }
        public IImage RenderImage(int frame = 0) { throw new NotImplementedException(); }
    }
}
namespace Dicom.Network
{
    public class DicomRequest { }
    public class DicomCStoreRequest : DicomRequest { public DicomCStoreRequest(DicomFile file) { } }
    public class DicomClient
    {
        public void AddRequest(DicomRequest request) { }
        public void Send(string host, int port, bool useTls, string callingAe, string calledAe) { throw new NotImplementedException(); }
    }
}
