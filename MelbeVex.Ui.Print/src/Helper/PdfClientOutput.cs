/*
 * Plain settings holder for client-side PDF handling: output path, print approach and whether to
 * save PDFs locally.
 */
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Helper
{
   public class PdfClientOutput
   {
      public string PdfClientOutputPath { get; set; }

      public PrintApproach PrintApproach { get; set; }

      public bool SavePdfOnClient { get; set; }
   }
}
