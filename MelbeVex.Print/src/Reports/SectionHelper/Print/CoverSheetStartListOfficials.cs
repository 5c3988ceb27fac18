/*
 * Maps the CoverSheetStartList print table code to the SL_ShortPro_Cover.fmt template; each call
 * returns a fresh single-item list, so a caller may change it without affecting later calls.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.CoverSheetStartList)]
    public class CoverSheetStartListOfficials : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\SL_ShortPro_Cover.fmt"
                }
            };
        }
    }
}
