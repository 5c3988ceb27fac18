// Stand-in for the RawPrint package (sends a file or stream unchanged to a Windows print queue).
// There is no print spooler here: each job's bytes are written, under the document name, into
// the folder that the RawPrintQueue environment variable names (the system's temporary folder
// without it), as the queue would take them. A later job of the same name is kept beside it.
using System;
using System.IO;

namespace RawPrint
{
    public class Printer
    {
        public void PrintRawStream(string printer, Stream stream, string documentName, bool paused)
        {
            var folder = Environment.GetEnvironmentVariable("RawPrintQueue") ?? Path.GetTempPath();
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, documentName);
            for (var job = 2; File.Exists(path); job++)
            {
                path = Path.Combine(folder, $"{Path.GetFileNameWithoutExtension(documentName)} ({job}){Path.GetExtension(documentName)}");
            }

            using (var file = File.Create(path))
            {
                // The package sends the whole stream, from its start, for every job.
                stream.Seek(0, SeekOrigin.Begin);
                stream.CopyTo(file);
            }
        }
    }
}
