/*
 * Returns the CompetitionSchedule print section: a single Print entry naming the competition
 * schedule layout, wrapped in a list that is newly built per call and independent of any input.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.CompetitionSchedule)]
    public class Schedule : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var schedule = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\Competition_Schedule.fmt"
                }
            };
            return schedule;
        }
    }
}
