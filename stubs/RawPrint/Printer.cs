// Stand-in for the RawPrint package (sends a file or stream unchanged to a Windows print queue).
// The Windows spooler is not available here, so every call fails.
using System;
using System.IO;

namespace RawPrint
{
    public class Printer
    {
        public void PrintRawStream(string printer, Stream stream, string documentName, bool paused)
        {
            throw new PlatformNotSupportedException("Raw printing needs the Windows print spooler.");
        }
    }
}
