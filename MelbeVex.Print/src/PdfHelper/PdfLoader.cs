using System.IO;
using MelbeVex.Print.Settings;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Reads "name.pdf" once it is complete from the watched folder, which is the list tool output
    /// folder unless set otherwise, and deletes it afterwards unless noDeletion is set.
    /// </summary>
    public class PdfLoader : IPdfLoader
    {
        public IFileWatcher FileWatcher { get; set; }
        public IListToolSettings ListToolSettings { get; set; }

        public byte[] Load(string pdfFileNameWithoutExtension, bool noDeletion = false)
        {
            if (string.IsNullOrEmpty(FileWatcher.WatchingPath))
            {
                FileWatcher.WatchingPath = ListToolSettings.GetListToolSettings().ListToolOutputPath;
            }
            string pdfFileName = pdfFileNameWithoutExtension + ".pdf";
            FileWatcher.StartFileWatching(pdfFileName);
            string path = Path.Combine(FileWatcher.WatchingPath, pdfFileName);
            byte[] pdf = File.ReadAllBytes(path);
            if (!noDeletion) File.Delete(path);
            return pdf;
        }
    }
}
