/*
 * Handles each batch of PDF responses from ProcessPdfEvent. Each PDF is saved to the client folder
 * when the settings allow it. The status bar is hidden two seconds after a response marked IsLast.
 * Responses with a direct print action type are forwarded to the print distribution. Collaborators
 * are property-injected and must be set before the first event arrives.
 */
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Print.Events;
using Prism.Events;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;

namespace MelbeVex.Ui.Print.Helper
{
   public class PdfResultHandler
   {
      public IFileWrapper FileWrapper { get; set; }

      public IPdfClientSettings PdfClientSettings { get; set; }

      public IPdfPrintDistribution PdfPrintDistribution { get; set; }

      public Infrastructure.Events.IStatusBarHelper StatusBarHelper { get; set; }

      public IStreamWrapper StreamWrapper { get; set; }

      public PdfResultHandler(IEventAggregator eventAggregator)
      {
         eventAggregator.GetEvent<ProcessPdfEvent>().Subscribe(PdfChanged);
      }

      private void PdfChanged(IList<CreatePdfResponse> pdfList)
      {
         foreach (var pdf in pdfList)
         {
            // Saving is tried for every response, before the IsLast check.
            SavePdf(pdf);

            if (!pdf.IsLast)
               continue;

            // Each last response gets its own timer, which hides the status once and then stops.
            var timer = new DispatcherTimer { Interval = System.TimeSpan.FromSeconds(2) };
            timer.Tick += (sender, args) =>
            {
               StatusBarHelper.HideStatus();
               timer.Stop();
            };
            timer.Start();
         }

         // Only the three direct action types are printed; responses with other types, such as
         // SaveAsFile, are not.
         var onlyActionPrint = pdfList.Where(response =>
            response.ActionType == PrintActionType.Direct
            || response.ActionType == PrintActionType.DirectInGroup
            || response.ActionType == PrintActionType.DirectWithPreview).ToList();

         if (onlyActionPrint.Count <= 0) return;

         // Print is async void, so this returns before printing finishes.
         PdfPrintDistribution.Print(onlyActionPrint);
      }

      /// <summary>
      /// Settings are read again for each PDF, and that read may also persist a corrected print
      /// approach.
      /// </summary>
      private void SavePdf(CreatePdfResponse pdf)
      {
         var clientSettings = PdfClientSettings.ReadPdfClientSettings();

         // With no output path nothing is saved. Otherwise a PDF is saved when SavePdfOnClient is
         // on or the response asks for SaveAsFile.
         if (string.IsNullOrEmpty(clientSettings.PdfClientOutputPath))
            return;

         if (!clientSettings.SavePdfOnClient &&
             pdf.ActionType != PrintActionType.SaveAsFile)
            return;

         var pdfPath = Path.Combine(clientSettings.PdfClientOutputPath, pdf.PdfFileName);
         // A file name that escapes the output folder, such as one containing ..\, is silently
         // skipped.
         if (!IsInsideFolder(clientSettings.PdfClientOutputPath, pdfPath))
            return;

         FileWrapper.WriteTo(pdfPath, pdf.PdfData);
      }

      /// <summary>
      /// Same containment check as in PdfPrintDistributor: path must resolve under folder, ignoring
      /// case.
      /// </summary>
      private static bool IsInsideFolder(string folder, string path)
      {
         var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    + Path.DirectorySeparatorChar;
         return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
      }
   }
}
