/*
 * Supplies the print section for the CompetitionOfficials code: each call returns a new list
 * holding one Print whose Print1 is the fixed EL_CompOfficials_ISU.fmt path, with no other fields
 * set.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.CompetitionOfficials)]
    public class CompetitionOfficials : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\EL_CompOfficials_ISU.fmt"
                }
            };
        }
    }
}
