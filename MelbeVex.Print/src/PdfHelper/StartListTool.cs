using System;
using System.Diagnostics;
using System.IO;
using MelbeVex.Infrastructure.Exception;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Runs the list tool named by the StListtool environment variable on a CP file. The tool
    /// renders the file by its format file into a PDF of the same name beside it
    /// (/D: the document, /PDF: the PDF to write, /S:OFF no dialog).
    /// </summary>
    public class StartListTool : IStartListTool
    {
        private const int LIST_TOOL_TIMEOUT_MILLISECONDS = 120000;

        /// <summary>
        /// Returns the PDF file name without extension; the PDF lies in the CP file's folder.
        /// </summary>
        public string CreatePdfFromFile(string cpFilePath)
        {
            string listTool = Environment.GetEnvironmentVariable("StListtool");
            if (string.IsNullOrEmpty(listTool) || !File.Exists(listTool))
            {
                throw new PrintPathException("Path for ListTool was wrong or not exist");
            }
            string pdfFileName = Path.GetFileNameWithoutExtension(cpFilePath);
            string pdfFilePath = Path.Combine(Path.GetDirectoryName(cpFilePath) ?? string.Empty, pdfFileName + ".pdf");
            if (File.Exists(pdfFilePath)) File.Delete(pdfFilePath);

            var startInfo = new ProcessStartInfo(listTool, "/D:\"" + cpFilePath + "\" /PDF:\"" + pdfFilePath + "\" /S:OFF")
            {
                CreateNoWindow = true,
                UseShellExecute = false
            };
            using (Process process = Process.Start(startInfo))
            {
                if (process == null || !process.WaitForExit(LIST_TOOL_TIMEOUT_MILLISECONDS))
                {
                    process?.Kill();
                    throw new PrintPathException("ListTool did not finish the PDF for " + cpFilePath);
                }
            }
            return pdfFileName;
        }
    }
}
