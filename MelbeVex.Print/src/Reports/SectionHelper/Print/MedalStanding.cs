/*
 * Returns the print section for the MedalStanding code as a single-entry list referencing the
 * medal standings layout file; nothing is read from the competition, so the result never varies.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.MedalStanding)]
    public class MedalStanding : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var medalStanding = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\ME_MedalStand.fmt"
                }
            };
            return medalStanding;
        }
    }
}
