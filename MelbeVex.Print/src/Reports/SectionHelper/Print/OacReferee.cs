/*
 * Returns the print section for the OacReferee code: one Print entry naming the JL_OAC layout, in
 * a fresh list, with no state or input influencing the choice.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacReferee)]
    public class OacReferee : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacReferee = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\JL_OAC.fmt"
                }
            };
            return oacReferee;
        }
    }
}
