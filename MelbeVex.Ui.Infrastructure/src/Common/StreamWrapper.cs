/*
 * Creates memory streams: an empty one that can grow, or one wrapping a given array with a fixed
 * size.
 */
using System.IO;
using MelbeVex.Ui.Infrastructure.Interfaces;

namespace MelbeVex.Ui.Infrastructure.Common {
    public class StreamWrapper : IStreamWrapper {
        public Stream GetMemoryStream() {
            var stream = new MemoryStream();
            return stream;
        }
        public Stream WriteToMemory(byte[] content) {
            return new MemoryStream(content);
        }
    }
}
