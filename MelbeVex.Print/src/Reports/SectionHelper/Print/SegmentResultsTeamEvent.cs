/*
 * Handles AllSegmentResultsTeamEvent by returning the same RL_SegmentResults layout that the
 * non-team segment results section uses, so team and individual segment results share one layout
 * file here.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.AllSegmentResultsTeamEvent)]
    public class SegmentResultsTeamEvent : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var segmentResultsTeamEvent = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\RL_SegmentResults.fmt"
                }
            };
            return segmentResultsTeamEvent;
        }
    }
}
