using System.IO;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Has the list tool render the CP file (written in the list tool output folder) and returns
    /// the PDF's bytes; the CP file is deleted afterwards unless noDeletion is set.
    /// </summary>
    public class PdfCreator : IPdfCreator
    {
        public IPdfLoader PdfLoader { get; set; }
        public IStartListTool StartListTool { get; set; }

        public byte[] CreatePdf(string cpFilePath, bool noDeletion = false)
        {
            string pdfFileName = StartListTool.CreatePdfFromFile(cpFilePath);
            byte[] pdf = PdfLoader.Load(pdfFileName);
            if (!noDeletion) File.Delete(cpFilePath);
            return pdf;
        }
    }
}
