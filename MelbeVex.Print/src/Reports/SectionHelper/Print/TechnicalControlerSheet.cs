/*
 * Serves both Specialist and Specialist2 codes with a single Print entry pointing at the JL_TCS
 * layout; the list is built per call and the chosen file does not differ between the two codes.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.Specialist, PrintTable.Specialist2)]
    public class TechnicalControlerSheet : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var technicalControlerSheet = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\JL_TCS.fmt"
                }
            };
            return technicalControlerSheet;
        }
    }
}
