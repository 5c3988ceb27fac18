/*
 * Answers both ShortProgram and ShortProgramWithoutNames with the same single Print entry naming
 * the SL_PlannedProCon layout, so whether names are shown is not decided in this section. A new
 * list is returned on each call.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.ShortProgram, PrintTable.ShortProgramWithoutNames)]
    public class PlannedElements : IPrintSectionCreator
    {
        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var plannedElements = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\SL_PlannedProCon.fmt"
                }
            };
            return plannedElements;
        }
    }
}
