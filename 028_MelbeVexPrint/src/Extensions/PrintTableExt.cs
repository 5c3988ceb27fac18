using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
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
        /// The codes that the section creators carry for a requested table, for the report's
        /// subjects (its segment, category or competition event). Each section is built by the
        /// creator that carries the table itself, else the first of these codes that a creator of
        /// that section carries, else by the section's default creator (see OrisSelector). The
        /// judges' details name their segment (SP, FS, PD, else RD for a short and FS for a free
        /// segment); the entry list of a category names its discipline.
        /// </summary>
        public static IEnumerable<PrintTable> GetSectionCodes(this PrintTable printTable, IEnumerable<object> subjects)
        {
            Segment segment = subjects.OfType<Segment>().FirstOrDefault();
            Category category = segment?.ParentCategory ?? subjects.OfType<Category>().FirstOrDefault();
            switch (printTable)
            {
                case PrintTable.SegmentResults:
                    return new[] { PrintTable.famsegrllist, PrintTable.ocQuWettkampf, PrintTable.AllSegmentResults };
                case PrintTable.JudgesDetailsPerSkater:
                case PrintTable.JudgesDetailsPerSkaterGray:
                case PrintTable.JudgesDetailsPerSkaterGrayBarWithoutReferee:
                case PrintTable.JudgesDetailsPerSkaterSingle:
                case PrintTable.JudgesDetailsPerSkaterSingleGray:
                    return segment == null ? Array.Empty<PrintTable>() : new[] { GetJudgesDetailsCode(segment), PrintTable.ResultsDetailedSPandFS, PrintTable.famsegrllist };
                case PrintTable.EntryListByEvent:
                    return category == null ? Array.Empty<PrintTable>() : new[] { PrintTable.EntryList, PrintTable.EntryByEvent, PrintTable.AthleteEntriesByEvent, GetEntryListCode(category) };
                case PrintTable.EntriesAll:
                    return new[] { PrintTable.EntryByEventAll, PrintTable.OfficialProtocolsAllEvents };
            }
            return Array.Empty<PrintTable>();
        }

        private static PrintTable GetJudgesDetailsCode(Segment segment)
        {
            return Enum.TryParse("JUDGES_DETAILS_" + segment.GetDefaultShortName(), out PrintTable code) && Enum.IsDefined(code)
                ? code
                : segment.IsShortSegment() ? PrintTable.JUDGES_DETAILS_RD : PrintTable.JUDGES_DETAILS_FS;
        }

        private static PrintTable GetEntryListCode(Category category)
        {
            switch (category.Type)
            {
                case Category.Types.Pairs:
                    return PrintTable.OfficialProtocolsPairSkating;
                case Category.Types.IceDance:
                case Category.Types.SoloIceDance:
                    return PrintTable.OfficialProtocolsDance;
                case Category.Types.SynchronizedSkating:
                    return PrintTable.OfficialProtocolsSynchro;
                default:
                    return PrintTable.OfficialProtocolsIndividuals;
            }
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
