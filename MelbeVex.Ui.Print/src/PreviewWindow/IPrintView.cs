/*
 * View showing a PDF preview, exposing whether it is loaded and the PDF name.
 */
namespace MelbeVex.Ui.Print.PreviewWindow
{
   public interface IPrintView
   {
      bool IsLoaded { get; }

      string PdfName { get; set; }

      void ShowPdfView();
   }
}
