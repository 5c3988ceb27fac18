/*
 * Sends generated PDFs to a printer by one of three approaches taken from the client settings.
 * Print reads those settings and fetches printer settings from the print hub, where an explicit
 * printer name overrides the configured one. PdfViewer loads each PDF into a DevExpress viewer on
 * its own STA thread and prints once the document has loaded. ListTool writes each job's cp data
 * next to the assembly and starts an external process. DirectPrint sends the raw PDF bytes to the
 * printer. Every dependency except the hub is property-injected and must be set before Print runs.
 */
using DevExpress.Pdf;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.Logging;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.Print.Events;
using RawPrint;
using ServiceContracts;
using ServiceContracts.Print;
using ServiceContracts.SignalR;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace MelbeVex.Ui.Print.Helper
{
   public class PdfPrintDistributor : IPdfPrintDistribution
   {
      /// <summary>
      /// SignalR print hub proxy, obtained once in the constructor.
      /// </summary>
      private readonly IHubProxy _printHub;

      public ILoggingWrapper LoggingWrapper { get; set; }

      public IPdfClientSettings PdfClientSettings { get; set; }

      public IPrismMessageBox PrismMessageBox { get; set; }

      public IStreamWrapper StreamWrapper { get; set; }

      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="factory">SignalR Factory</param>
      public PdfPrintDistributor(IServiceFactory factory)
      {
         _printHub = factory.GetPrintHub();
      }

      /// <summary>
      /// Verteiler für die zu druckenden PDF's
      /// abhängig der UiSettings. Standardmäßig PDF Viewer Control.
      /// Kann geändert werden auf ListTool oder Direktdruck.
      /// </summary>
      public async void Print(IList<CreatePdfResponse> pdfList, string printerName = "")
      {
         // Print is async void, so callers cannot await it. Any failure, including the hub call,
         // is caught and only logged.
         try
         {
         var clientSettings = PdfClientSettings.ReadPdfClientSettings();

         // Printer settings are fetched from the hub on every call.
         var settings = await _printHub.Invoke<ListToolSettingsResponse>("GetListToolSettings", new Request());

         // Printer überschreibt den Printer in den Listensettings
         if (!string.IsNullOrEmpty(printerName))
         {
            settings.UsedPrinter = printerName;
         }

         PrintUsingApproach(pdfList, clientSettings, settings);
         }
         catch (Exception ex)
         {
            LoggingWrapper.Error(ex, ex.Message);
         }
      }

      /// <summary>
      /// Runs when a viewer finishes loading. It builds settings for the chosen printer and prints
      /// at actual size with the job's copy count. A failure is logged and shown to the user.
      /// </summary>
      private void OnDocumentLoaded(object sender, ListToolSettingsRequest settings,
         CreatePdfResponse pdf)
      {
         // Senders other than a PdfViewerControl are ignored.
         var viewer = sender as DevExpress.Xpf.PdfViewer.PdfViewerControl;
         if (viewer == null)
         {
            return;
         }

         // Print settings
         var printerSettings = new System.Drawing.Printing.PrinterSettings
         {
            PrinterName = settings.UsedPrinter
         };

         // Paper is matched by comparing the PaperKind name with the PaperSizeType name, so a
         // PaperSizeType named A4 picks the printer's A4 entry. When nothing matches, the
         // printer's default paper stays.
         var paperSize = printerSettings.PaperSizes
            .Cast<System.Drawing.Printing.PaperSize>()
            .FirstOrDefault(size =>
                   string.Equals(size.Kind.ToString(), settings.PaperSizeType.ToString()));

         if (paperSize != null)
            printerSettings.DefaultPageSettings.PaperSize = paperSize;

         // Copies takes NumberOfCopies cast to short.
         var actualPrinterSettings =
            new PdfPrinterSettings(printerSettings)
            {
               Settings =
               {
                  Copies = (short) pdf.NumberOfCopies,
                  PrintFileName = pdf.PdfFileName
               },
               ScaleMode = PdfPrintScaleMode.ActualSize
            };

         var message = $"{pdf.Name} - Version {pdf.Version}.{pdf.Correction}";

         try
         {
            viewer.Print(actualPrinterSettings, false);
            LoggingWrapper.Info($"Print {message}");
         }
         catch (Exception ex)
         {
            LoggingWrapper.Error(ex, $"{message}:{ex.Message}");
            // Print errors are not rethrown; the user sees a notice naming the printer.
            PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
               string.Format(Infrastructure.Properties.Properties.PrinterNotAvailable, settings.UsedPrinter));
         }
         finally
         {
            // Clears the document source whether printing succeeded or not.
            viewer.DocumentSource = null;
         }
      }

      /// <summary>
      /// Sends the PDF bytes to the printer unchanged, without rendering them first. Each job opens
      /// its own stream.
      /// </summary>
      private static void PrintDirectPdf(IEnumerable<CreatePdfResponse> pdfList,
         ListToolSettingsRequest settings)
      {
         foreach (var pdf in pdfList)
         {
            var inputStream = new MemoryStream(pdf.PdfData);

            // A copy count of zero or less prints once, so 0 or -2 give one copy and 3 gives
            // three.
            var copies = pdf.NumberOfCopies <= 0 ? 1 : pdf.NumberOfCopies;

            var printer = new Printer();
            for (var i = 0; i < copies; i++)
            {
               // The same stream is passed for every copy, rewound so each copy reads it from the
               // start.
               inputStream.Position = 0;
               printer.PrintRawStream(settings.UsedPrinter, inputStream,
                  pdf.PdfFileName, false);
            }
         }
      }

      /// <summary>
      /// Picks the print path. PdfViewer and any unlisted approach both use the viewer.
      /// </summary>
      private void PrintUsingApproach(IList<CreatePdfResponse> pdfList,
         PdfClientOutput clientSettings, ListToolSettingsRequest settings)
      {
         switch (clientSettings.PrintApproach)
         {
            case PrintApproach.PdfViewer:
               PrintUsingPdfViewer(pdfList, settings);
               break;

            case PrintApproach.ListTool:
               PrintUsingListTool(pdfList, settings);
               break;

            case PrintApproach.DirectPrint:
               PrintDirectPdf(pdfList, settings);
               break;

            default:
               PrintUsingPdfViewer(pdfList, settings);
               break;
         }
      }

      /// <summary>
      /// Verwendet das MelbeVex.Listtool.Ui.Platform.Print.ListTool zum Drucken.
      /// </summary>
      private void PrintUsingListTool(IEnumerable<CreatePdfResponse> pdfList,
         ListToolSettingsRequest settings)
      {
         // The executable path comes from the StListtool environment variable. If the variable is
         // unset or the file is missing, the user is notified and nothing is printed.
         var appStartup = Environment.GetEnvironmentVariable("StListtool");

         if (!File.Exists(appStartup))
         {
            PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
               Infrastructure.Properties.Properties.ListToolPrintNotAvailable);
            return;
         }

         // cp files are written next to the executing assembly, so that directory must exist and
         // be writable.
         var fi = new FileInfo(Assembly.GetExecutingAssembly().Location);

         if (fi.Directory == null || !fi.Directory.Exists) return;

         // Quotes are removed because the printer name is embedded in a quoted /P: argument, and a
         // null name becomes empty.
         var usedPrinter = (settings.UsedPrinter ?? string.Empty).Replace("\"", string.Empty);

         foreach (var pdf in pdfList)
         {
            // File name is PrintThat plus .cp; FileMode.Create overwrites an existing file of that
            // name.
            var cpFileName = Path.Combine(fi.Directory.FullName, pdf.PrintThat + ".cp");

            // A job is skipped when its PrintThat would resolve outside the assembly directory,
            // for example through ..\ segments.
            if (!IsInsideFolder(fi.Directory.FullName, cpFileName))
               continue;

            using (var fs = new FileStream(cpFileName, FileMode.Create))
            {
               fs.Write(pdf.CpData, 0, pdf.CpData.Length);
            }

            // Same copy rule as direct printing: zero or negative becomes one.
            var copies = pdf.NumberOfCopies <= 0 ? 1 : pdf.NumberOfCopies;

            // For printer P1, file dir\x.cp and two copies, the arguments are /P:"P1"
            // /D:"dir\x.cp" /S:OFF /C:2.
            var processStartConfig = new ProcessStartInfo(appStartup,
               "/P:\"" + usedPrinter + "\" " + "/D:\"" + cpFileName +
               "\" /S:OFF /C:" + copies)
            { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };

            // Started without waiting, and the returned Process and its redirected output go
            // unused.
            Process.Start(processStartConfig);
         }
      }

      /// <summary>
      /// True only when path resolves under folder, compared without regard to case. The separator
      /// appended to the root keeps a sibling such as C:\out2 from matching C:\out.
      /// </summary>
      private static bool IsInsideFolder(string folder, string path)
      {
         var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    + Path.DirectorySeparatorChar;
         return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Verwendet den DevExpress.Xpf.PdfViewer.PdfViewerControl zum Drucken.
      /// </summary>
      private void PrintUsingPdfViewer(IList<CreatePdfResponse> pdfList, ListToolSettingsRequest settings)
      {
         // The viewer control runs on a new STA thread with its own dispatcher instead of the
         // caller's thread.
         var thread = new Thread(() =>
         {
            foreach (var pdf in pdfList)
            {
               // The handler captures this iteration's pdf, so each load prints its own job.
               RoutedEventHandler documentLoaded = (sender, args) => OnDocumentLoaded(sender, settings, pdf);

               // Because loading is synchronous, setting DocumentSource raises DocumentLoaded, and
               // so prints, before the next line detaches the handler.
               var pdfViewer = new DevExpress.Xpf.PdfViewer.PdfViewerControl { AsyncDocumentLoad = false };
               pdfViewer.DocumentLoaded += documentLoaded;
               pdfViewer.DocumentSource = StreamWrapper.WriteToMemory(pdf.PdfData);
               pdfViewer.DocumentLoaded -= documentLoaded;
            }
            // Runs the dispatcher until pending work is processed, then shuts it down so the
            // thread ends.
            Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            Dispatcher.Run();
         });

         // The apartment state must be set before Start, as the WPF control requires STA.
         thread.SetApartmentState(ApartmentState.STA);
         thread.Start();
      }
   }
}
