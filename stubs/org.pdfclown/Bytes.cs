// Stand-in for org.pdfclown.bytes (org.pdfclown is not served): the two input kinds that
// MelbeVex.Settings' PdfImporter hands to org.pdfclown.files.File.
using System.IO;

namespace org.pdfclown.bytes
{
    public interface IInputStream
    {
        byte[] ToByteArray();
    }

    public class Stream : IInputStream
    {
        private readonly System.IO.Stream _stream;

        public Stream(System.IO.Stream stream)
        {
            _stream = stream;
        }

        public byte[] ToByteArray()
        {
            using var memory = new MemoryStream();
            _stream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    public class Buffer : IInputStream
    {
        private readonly byte[] _data;

        public Buffer(byte[] data)
        {
            _data = data;
        }

        public byte[] ToByteArray()
        {
            return _data;
        }
    }
}
