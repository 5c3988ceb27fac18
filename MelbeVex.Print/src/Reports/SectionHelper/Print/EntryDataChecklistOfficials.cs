/*
 * Maps the EntryDataChecklistOfficials print table code to the fixed EL_EntryDataCheck_Off.fmt
 * path, returned as Print1 of the single Print in a new list on each call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.EntryDataChecklistOfficials)]
    public class EntryDataChecklistOfficials : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_EntryDataCheck_Off.fmt"
                }
            };
        }
    }
}
