/*
 * Maps the Referee code to a print section made of one Print entry pointing at the JL_Ref layout,
 * created anew on each call and unaffected by any competition data.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.Referee)]
    public class RefereeSheet : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var refereeSheet = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\JL_Ref.fmt"
                }
            };
            return refereeSheet;
        }
    }
}
