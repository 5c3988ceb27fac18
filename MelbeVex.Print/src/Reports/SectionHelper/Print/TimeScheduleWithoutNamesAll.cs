/*
 * Maps PreliminaryTimeScheduleWithoutNamesAll to a single Print entry naming the SL_ShortPro_all
 * layout, the counterpart of SL_ShortPro_empty used by the code without the All suffix; a new list
 * is built per call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.PreliminaryTimeScheduleWithoutNamesAll)]
    public class TimeScheduleWithoutNamesAll : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var timeScheduleWithoutNamesAll = new List<MelbeVex.Print.ReportDocument.Print>
            {
                new MelbeVex.Print.ReportDocument.Print
                {
                    Print1 = @"FMT_FSK\SL_ShortPro_all.fmt"
                }
            };
            return timeScheduleWithoutNamesAll;
        }
    }
}
