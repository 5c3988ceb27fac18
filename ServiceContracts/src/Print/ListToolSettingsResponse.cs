/*
 * Carries list tool print settings such as output path, paper size, printer and test stamp. The
 * response adds the printers on offer, so UsedPrinter can be checked against AvailablePrinters.
 */
using System.Collections.Generic;
using ServiceContracts.Print;

namespace ServiceContracts.Print
{
    public class ListToolSettingsRequest
    {
        public string ListToolOutputPath { get; set; }
        public PaperSizeType PaperSizeType { get; set; }
        public bool PrintAfterEverySkater { get; set; }
        public string UsedPrinter { get; set; }
        public bool UseTestStamp { get; set; }
    }

    public class ListToolSettingsResponse : ListToolSettingsRequest
    {
        public IList<string> AvailablePrinters { get; set; }
    }
}
