/*
 * Loads PDF bytes by a file name given without extension, with an optional no-deletion flag.
 */
namespace MelbeVex.Print.PdfHelper
{
    public interface IPdfLoader
    {
        byte[] Load(string pdfFileNameWithoutExtension, bool noDeletion = false);
    }
}
