/*
 * One creator serves three print table codes, OverAllRanking, OverAllRankingEvent and
 * OverAllRankingFinal, and returns the same Awards.fmt path for each, since CreatePrintSection
 * takes no input to tell them apart.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    [OrisCode(PrintTable.OverAllRanking, PrintTable.OverAllRankingEvent, PrintTable.OverAllRankingFinal)]
    public class Diploma : IPrintSectionCreator
    {
        public IList<Print> CreatePrintSection()
        {
            return new List<Print>
            {
                new Print
                {
                    Print1 = @"FMT_FSK\Awards.fmt"
                }
            };
        }
    }
}
