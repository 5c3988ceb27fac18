using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;
using System;
using System.Linq;

namespace MelbeVex.Print.Extensions
{
    public static class PrintTableExt
    {
        /// <summary>
        /// For team events only the acrobatic elements legend has a team variant, and every other
        /// table is returned unchanged.
        /// </summary>
        public static PrintTable GetForTeamEvent(this PrintTable printTable, Segment segment)
        {
            return !segment.ParentCategory.ParentEvent.IsTeamCompetition
                ? printTable
                : printTable == PrintTable.AcrobaticElementsLegend
                    ? PrintTable.AcrobaticElementsLegendTeam
                    : printTable;
        }

        public static PrintTable GetForTeamEvent(this PrintTable printTable, Category category)
        {
            if (!category.ParentEvent.IsTeamCompetition)
            {
                return printTable;
            }

            // Only medal standings and accumulated results have team variants.
            switch (printTable)
            {
                case PrintTable.MedalStandings:
                    return PrintTable.MedalStandingsTeam;
                case PrintTable.AccumulatedResultsAfterSegment:
                    return PrintTable.AccumulatedResultsAfterSegmentTeam;
            }
            return printTable;
        }

        /// <summary>
        /// A table is resizable only when its enum field carries a ReportCategoryAttribute of List,
        /// Header or SimpleDocument. A missing attribute gives false, and SingleOrDefault throws if
        /// the attribute appears twice.
        /// </summary>
        public static bool IsFontResizeable(this PrintTable printTable)
        {
            Type tableEnumType = typeof(PrintTable);
            string reportName = Enum.GetName(tableEnumType, printTable);
            var reportCategoryAttribute = tableEnumType.GetField(reportName).GetCustomAttributes(false).OfType<ReportCategoryAttribute>().SingleOrDefault();
            
            if (reportCategoryAttribute != null && (reportCategoryAttribute.Category == ReportCategory.List ||
                                                    reportCategoryAttribute.Category == ReportCategory.Header)) 
                return true;

            return reportCategoryAttribute != null &&
                   reportCategoryAttribute.Category == ReportCategory.SimpleDocument;
        }
    }
}
