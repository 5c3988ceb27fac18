using System;
using System.IO;
using System.Threading;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Waits until the PDF in the watched folder exists and can be opened, i.e. its writer has
    /// closed it; gives up after a minute.
    /// </summary>
    public class FileWatcher : IFileWatcher
    {
        private static readonly TimeSpan WaitLimit = TimeSpan.FromMinutes(1);
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(100);

        public string WatchingPath { get; set; }

        public void StartFileWatching(string pdfFileName)
        {
            string path = Path.Combine(WatchingPath ?? string.Empty, pdfFileName);
            DateTime end = DateTime.UtcNow + WaitLimit;
            while (DateTime.UtcNow < end)
            {
                if (File.Exists(path))
                {
                    try
                    {
                        using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            return;
                        }
                    }
                    catch (IOException)
                    {
                        // still being written
                    }
                }
                Thread.Sleep(PollInterval);
            }
            throw new FileNotFoundException("PDF was not created", path);
        }
    }
}
