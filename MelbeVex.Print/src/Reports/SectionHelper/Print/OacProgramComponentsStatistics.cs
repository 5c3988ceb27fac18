/*
 * Serves five program-component statistics codes (ice dance, men, pairs, women and other) from one
 * class, choosing the layout by the ORIS code passed to the constructor and returning it as a
 * one-element list.
 */
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.OacProgramComponentsStatisticsIceDance, PrintTable.OacProgramComponentsStatisticsMen,
              PrintTable.OacProgramComponentsStatisticsPairs, PrintTable.OacProgramComponentsStatisticsWomen, PrintTable.OacProgramComponentsStatisticsOther)]
    public class OacProgramComponentsStatistics: IPrintSectionCreator
    {
        private readonly PrintTable _orisCode;

        public OacProgramComponentsStatistics(PrintTable orisCode)
        {
            _orisCode = orisCode;
        }

        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            var oacProgramComponentsStatistics = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    // Only OacProgramComponentsStatisticsOther maps to the _S3 layout; the ice
                    // dance, men, pairs and women codes all share the standard statistics file.
                    Print1 = _orisCode == PrintTable.OacProgramComponentsStatisticsOther ? @"FMT_FSK\OA_Program_Components_Statistics_S3.fmt" : @"FMT_FSK\OA_Program_Components_Statistics.fmt"
                }
            };
            return oacProgramComponentsStatistics;
        }
    }
}
