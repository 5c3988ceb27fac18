/*
 * Produces PDF bytes from a file path, with an optional no-deletion flag.
 */
namespace MelbeVex.Print.PdfHelper
{
    public interface IPdfCreator
    {
        byte[] CreatePdf(string cpFilePath, bool noDeletion = false);
    }
}
