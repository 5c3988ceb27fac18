/*
 * Watches a settable path, starting with a given PDF file name.
 */
namespace MelbeVex.Print.PdfHelper
{
    public interface IFileWatcher
    {
        string WatchingPath { get; set; }
        void StartFileWatching(string pdfFileName);
    }
}
