/*
 * Returns the print section for ProtocolCategoryResultDetail: a new one-element list with a Print
 * entry naming the detailed results layout. The class has no fields, so the output is the same for
 * every call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.ProtocolCategoryResultDetail)]
    public class ResultDetail : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var resultDetail = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\RL_Results_Det.fmt"
                }
            };
            return resultDetail;
        }
    }
}
