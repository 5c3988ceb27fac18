/*
 * Reads and writes the list tool's settings through ConfigurationHelper under four fixed keys:
 * printer name, output path, test stamp and print after every skater. GetListToolSettings combines
 * the stored values with the names of the printers installed on this machine. SaveListToolSettings
 * checks the requested printer against that list and falls back to the first installed printer,
 * then saves. If no printer exists at all, it throws PrinterNotFoundException after saving.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Exception;
using JetBrains.Annotations;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace MelbeVex.Print.Settings
{
    [UsedImplicitly]
    public class ListToolSettings : IListToolSettings
    {
        /// <summary>
        /// These strings are the configuration keys. Changing one stops the stored value from being
        /// found under the old key.
        /// </summary>
        private const string LIST_TOOL_OUTPUT_PATH = "ListToolOutputPath";
        private const string LIST_TOOL_PRINT_AFTER_EVERY_SKATER = "ListToolPrintAfterEverySkater";
        private const string LIST_TOOL_PRINTER_NAME = "ListToolPrinterName";
        private const string LIST_TOOL_TEST_STAMP = "ListToolTestStamp";

        public IConfigurationHelper ConfigurationHelper { get; set; }

        public ListToolSettingsResponse GetListToolSettings()
        {
            var response = new ListToolSettingsResponse
            {
                AvailablePrinters = GetAllInstalledPrinters()
            };

            response.ListToolOutputPath = ConfigurationHelper.GetAppSettings(LIST_TOOL_OUTPUT_PATH);
            response.UsedPrinter = ConfigurationHelper.GetAppSettings(LIST_TOOL_PRINTER_NAME);
            // The booleans are stored as strings, which SaveSettings writes with bool.ToString.
            response.UseTestStamp = ConfigurationHelper.GetAppSettings<bool>(LIST_TOOL_TEST_STAMP);
            response.PrintAfterEverySkater = ConfigurationHelper.GetAppSettings<bool>(LIST_TOOL_PRINT_AFTER_EVERY_SKATER);

            return response;
        }

        public ListToolSettingsResponse SaveListToolSettings(ListToolSettingsRequest request)
        {
            var settings = new ListToolSettingsResponse
            {
                ListToolOutputPath = request.ListToolOutputPath,
                UseTestStamp = request.UseTestStamp,
                PrintAfterEverySkater = request.PrintAfterEverySkater,
                PaperSizeType = request.PaperSizeType
            };

            var printerNotFound = false;

            var printerList = GetAllInstalledPrinters();
            // A null name, or a name not in the installed list, is replaced by the first installed
            // printer. Contains compares names by exact, case-sensitive match.
            if (request.UsedPrinter == null || !printerList.Contains(request.UsedPrinter))
            {
                settings.UsedPrinter = printerList.FirstOrDefault();
                // With no printers installed, FirstOrDefault returns null, so the save goes ahead
                // with no printer and the error is raised afterwards.
                if (string.IsNullOrEmpty(settings.UsedPrinter)) printerNotFound = true;
            }
            else
            {
                settings.UsedPrinter = request.UsedPrinter;
            }
            settings.AvailablePrinters = printerList;
            // Saving happens before the throw, so the output path and the flags are kept even when
            // no printer is found.
            SaveSettings(settings);
            if (printerNotFound) throw new PrinterNotFoundException("Please select a printer also for pdfSharp");
            return settings;
        }

        /// <summary>
        /// Gets the names of all printers that are installed on this computer, including network printers
        /// </summary>
        /// <returns>List of printer settings names</returns>
        private static List<string> GetAllInstalledPrinters()
        {
            // InstalledPrinters is a non-generic collection of names, hence the Cast.
            // The printer list is read from the Windows spooler; elsewhere there is none.
            return OperatingSystem.IsWindows() ? PrinterSettings.InstalledPrinters.Cast<string>().ToList() : new List<string>();
        }

        /// <summary>
        /// Called with the response built in SaveListToolSettings, which is accepted here as a
        /// request.
        /// </summary>
        private void SaveSettings(ListToolSettingsRequest request)
        {
            ConfigurationHelper.ChangeAppSettings(LIST_TOOL_PRINTER_NAME, request.UsedPrinter);
            ConfigurationHelper.ChangeAppSettings(LIST_TOOL_OUTPUT_PATH, request.ListToolOutputPath);
            // The flags are written as "True" or "False".
            ConfigurationHelper.ChangeAppSettings(LIST_TOOL_TEST_STAMP, request.UseTestStamp.ToString());
            ConfigurationHelper.ChangeAppSettings(LIST_TOOL_PRINT_AFTER_EVERY_SKATER, request.PrintAfterEverySkater.ToString());
            // The four changes are persisted together by a single Save after all the keys are set.
            ConfigurationHelper.Save();
        }
    }
}
