/*
 * Builds the print section for the single sheet print table code: one Print entry whose Print1
 * names a format file.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.SingleSheet)]
    public class SingleSheet : IPrintSectionCreator
    {
        public IList<ReportDocument.Print> CreatePrintSection()
        {
            // A fresh list is built on every call.
            return new List<ReportDocument.Print> { new ReportDocument.Print {
                Print1 = "FMT_FSK\\JL_SingleJudge.fmt" }
            };
        }
    }
}
