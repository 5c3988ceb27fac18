/*
 * Reads and persists the client-side PDF output settings as a PdfClientOutput.
 */
namespace MelbeVex.Ui.Print.Helper
{
   public interface IPdfClientSettings
   {
      PdfClientOutput ReadPdfClientSettings();

      void WritePdfClientSettings(PdfClientOutput pdfClientOutput);
   }
}
