/*
 * Four codes, SeasonBest, SeasonBestScores, SeasonBestScoreSheet and ISUBESTSCORESHEET, all map to
 * this class and get the same result: a one-element list whose Print entry names the season-best
 * layout file.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.SeasonBest, PrintTable.SeasonBestScores, PrintTable.SeasonBestScoreSheet, PrintTable.ISUBESTSCORESHEET)]
    public class SeasonBest : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var seasonBest = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\RE_Season_Best.fmt"
                }
            };
            return seasonBest;
        }
    }
}
