/*
 * Produces a result string from a file path given as cpFilePath.
 */
namespace MelbeVex.Print.PdfHelper
{
    public interface IStartListTool
    {
        string CreatePdfFromFile(string cpFilePath);
    }
}
