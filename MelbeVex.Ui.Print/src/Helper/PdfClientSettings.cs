/*
 * Maps the UI configuration to a PdfClientOutput and writes it back. Reading enforces a rule:
 * users not in Confidential mode always get the PdfViewer approach. For those users, a different
 * stored approach is overwritten in the configuration.
 */
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Print.Helper
{
   public class PdfClientSettings : IPdfClientSettings
   {
      private readonly IConfigurationWrapper _configurationWrapper;
      private readonly IPermissionProvider _permissionProvider;

      public PdfClientSettings(IConfigurationWrapper configurationWrapper, IPermissionProvider permissionProvider)
      {
         _configurationWrapper = configurationWrapper;
         _permissionProvider = permissionProvider;
      }

      public PdfClientOutput ReadPdfClientSettings()
      {
         var pdfClientOutput = new PdfClientOutput();
         var uiSettings = _configurationWrapper.GetUiSettings();

         pdfClientOutput.SavePdfOnClient = uiSettings.SavePdfOnClient;
         pdfClientOutput.PdfClientOutputPath = uiSettings.PdfClientOutputPath;

         // Only Confidential users keep the configured approach; every other mode is forced to
         // PdfViewer.
         if (_permissionProvider.UserMode == UserModeDto.Confidential)
         {
            pdfClientOutput.PrintApproach = uiSettings.PdfPrintApproach;
         }
         else
         {
            pdfClientOutput.PrintApproach = ServiceContracts.Print.PrintApproach.PdfViewer;
            // Writes only when the stored value differs, so repeated reads do not re-save. The
            // write also stores the path and save flag just read back.
            if (uiSettings.PdfPrintApproach != ServiceContracts.Print.PrintApproach.PdfViewer)
            {
               WritePdfClientSettings(pdfClientOutput);
            }
         }

         return pdfClientOutput;
      }

      /// <summary>
      /// Sets all three values and then saves once; nothing is persisted until SaveUiSettings runs.
      /// </summary>
      public void WritePdfClientSettings(PdfClientOutput pdfClientOutput)
      {
         _configurationWrapper.SetPdfClientOutputPath(pdfClientOutput.PdfClientOutputPath);
         _configurationWrapper.SetSavePdfOnClient(pdfClientOutput.SavePdfOnClient);
         _configurationWrapper.SetPdfPrintApproach(pdfClientOutput.PrintApproach);
         _configurationWrapper.SaveUiSettings();
      }
   }
}
