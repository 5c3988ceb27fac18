/*
 * Covers both OacJudgesDetailsGcp and OacJudgesDetailsSp with the same output: a one-element list
 * whose Print entry names the judges-details layout, so the two codes cannot be told apart in this
 * section.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacJudgesDetailsGcp, PrintTable.OacJudgesDetailsSp)]
    public class OacJudgesDetails : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacJudgesDetails = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\OA_Judges_Details.fmt"
                }
            };
            return oacJudgesDetails;
        }
    }
}
