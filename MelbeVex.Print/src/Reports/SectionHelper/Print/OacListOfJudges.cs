/*
 * For the OacListOfJudges code, builds a new list with a single Print entry pointing at the OA
 * variant of the tech panel judges layout file; the file is fixed and takes no input from the
 * competition.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacListOfJudges)]
    public class OacListOfJudges : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacListOfJudges = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\SL_Tech_Panel_Judges_OA.fmt"
                }
            };
            return oacListOfJudges;
        }
    }
}
