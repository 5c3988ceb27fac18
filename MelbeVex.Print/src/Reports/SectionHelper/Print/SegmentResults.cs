/*
 * For the AllSegmentResults code, builds a one-element list with a Print entry naming the
 * RL_SegmentResults layout; the class holds no state, so the same layout is returned every time.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.AllSegmentResults)]
    public class SegmentResults : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var segmentResults = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\RL_SegmentResults.fmt"
                }
            };
            return segmentResults;
        }
    }
}
