/*
 * For PreliminaryTimeScheduleWithoutNames, returns a one-element list whose Print entry names the
 * SL_ShortPro_empty layout; the sibling code with the All suffix uses SL_ShortPro_all instead. No
 * state or input is involved.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.PreliminaryTimeScheduleWithoutNames)]
    public class TimeScheduleWithoutNames : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var timeScheduleWithoutNames = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\SL_ShortPro_empty.fmt"
                }
            };
            return timeScheduleWithoutNames;
        }
    }
}
