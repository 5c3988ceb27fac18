/*
 * Maps a requested PrintTable to the tables and section codes that actually get built. The
 * GetForTeamEvent overloads swap a few tables for their team variants when the competition event
 * of the segment or category is a team competition. GetSectionCodes turns a requested table into
 * an ordered list of section codes. For some tables that list is built from the report's segment
 * or category through GetJudgesDetailsCode and GetEntryListCode; for the rest it comes from the
 * fixed SectionCodes map. IsFontResizeable reads the ReportCategoryAttribute on the enum member to
 * decide whether the table's font may be resized.
 */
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
            // The lookup walks from segment to ParentCategory to ParentEvent, so all three must be
            // non-null. Example: a team event with AcrobaticElementsLegend returns
            // AcrobaticElementsLegendTeam, and the same event with any other table returns that
            // table. A non-team event always returns the input.
            return !segment.ParentCategory.ParentEvent.IsTeamCompetition
                ? printTable
                : printTable == PrintTable.AcrobaticElementsLegend
                    ? PrintTable.AcrobaticElementsLegendTeam
                    : printTable;
        }

        /// <summary>
        /// This is the category counterpart of the segment overload. It reads IsTeamCompetition
        /// from category.ParentEvent, so both must be non-null, and it maps a different set of
        /// tables.
        /// </summary>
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
            // Every other table ends up here, including tables that already are team variants.
            // Calling this twice therefore gives the same result as calling it once.
            return printTable;
        }

        /// <summary>
        /// The codes that the section creators carry for a requested table, for the report's
        /// subjects (its segment, category or competition event). Each section is built by the
        /// creator that carries the table itself, else the first of these codes that a creator of
        /// that section carries, else by the section's default creator (see OrisSelector). The
        /// judges' details name their segment (SP, FS, PD, else RD for a short and FS for a free
        /// segment), whose short name (Segment.GetDefaultShortName) follows the category type; the
        /// entry list of a category names its discipline. Print and legend creators that carry
        /// several variants of a code (short, Arabic) build the same section for each of them.
        /// </summary>
        public static IEnumerable<PrintTable> GetSectionCodes(this PrintTable printTable, IEnumerable<object> subjects)
        {
            // Only the first Segment among the subjects is used; any further segments are ignored.
            Segment segment = subjects.OfType<Segment>().FirstOrDefault();
            // A segment's own category wins over any Category subject, so entry-list codes follow
            // the segment's category even when an unrelated category is also passed. With no
            // segment and no category, both stay null.
            Category category = segment?.ParentCategory ?? subjects.OfType<Category>().FirstOrDefault();
            switch (printTable)
            {
                case PrintTable.JudgesDetailsPerSkater:
                case PrintTable.JudgesDetailsPerSkaterGray:
                case PrintTable.JudgesDetailsPerSkaterGrayBarWithoutReferee:
                case PrintTable.JudgesDetailsPerSkaterSingle:
                case PrintTable.JudgesDetailsPerSkaterSingleGray:
                    // Order matters, because the first code a creator carries is the one chosen;
                    // the segment-specific judges' details code is therefore tried before the
                    // generic ones. Without a segment there is nothing to name, so the result is
                    // empty.
                    return segment == null ? Array.Empty<PrintTable>() : new[] { GetJudgesDetailsCode(segment), PrintTable.ResultsDetailedSPandFS, PrintTable.famsegrllist, PrintTable.TSA };
                case PrintTable.JudgesScoresWithReferee:
                case PrintTable.JudgesScoresWithRefereeGray:
                    return segment == null ? Array.Empty<PrintTable>() : new[] { GetJudgesDetailsCode(segment), PrintTable.JudgingScores_long, PrintTable.famsegrllist, PrintTable.TSA };
                case PrintTable.EntryListByEvent:
                case PrintTable.ListOfEntries:
                    // The discipline-specific protocol code comes last, so it is used only when no
                    // creator carries any of the general entry-list codes.
                    return category == null ? Array.Empty<PrintTable>() : new[] { PrintTable.EntryList, PrintTable.EntryByEvent, PrintTable.AthleteEntriesByEvent, GetEntryListCode(category) };
                case PrintTable.EntriesWithBirthdate:
                    return category == null ? Array.Empty<PrintTable>() : new[] { PrintTable.EntryList_DoB, PrintTable.EntryByEvent, GetEntryListCode(category) };
                case PrintTable.EntriesWithMusic:
                    return category == null ? Array.Empty<PrintTable>() : new[] { PrintTable.EntryByEventMusic, GetEntryListCode(category) };
            }
            // Tables whose sections don't depend on the subject come from SectionCodes. A table
            // that is in neither the switch nor the map gets an empty sequence, never null.
            return SectionCodes.TryGetValue(printTable, out PrintTable[] codes) ? codes : Array.Empty<PrintTable>();
        }

        /// <summary>
        /// The section codes of the tables whose sections do not depend on the subject.
        /// </summary>
        private static readonly Dictionary<PrintTable, PrintTable[]> SectionCodes = new Dictionary<PrintTable, PrintTable[]>
        {
            [PrintTable.SegmentResults] = new[] { PrintTable.famsegrllist, PrintTable.ocQuWettkampf, PrintTable.AllSegmentResults },
            [PrintTable.EntriesAll] = new[] { PrintTable.EntryByEventAll, PrintTable.OfficialProtocolsAllEvents },
            [PrintTable.Entries] = new[] { PrintTable.EntriesMaster, PrintTable.AthleteEntriesNoc, PrintTable.C31A, PrintTable.OfficialProtocolsAllEvents },
            [PrintTable.EntriesWithBirthdateAll] = new[] { PrintTable.EntryList_DoB, PrintTable.EntryByEventAll, PrintTable.OfficialProtocolsAllEvents },
            [PrintTable.EntryListByEventTeam] = new[] { PrintTable.EntryByEventTeam, PrintTable.AthleteEntries, PrintTable.C21, PrintTable.TEAMS },
            [PrintTable.EntriesWorldRank] = new[] { PrintTable.EntryList_WorldRank, PrintTable.EntryByWorldRank, PrintTable.EntryByEvent },
            [PrintTable.NumberOfEntriesByNoc] = new[] { PrintTable.NationsEntered },
            [PrintTable.CompetitionOfficials] = new[] { PrintTable.officials, PrintTable.CompetitionOfficialList },
            [PrintTable.StartList] = new[] { PrintTable.OfficialStartLists, PrintTable.ocSgSegmentStartlist },
            [PrintTable.StartListWithTime] = new[] { PrintTable.DetailedStartList, PrintTable.OfficialStartLists, PrintTable.ocSgSegmentStartlist },
            [PrintTable.DrawList] = new[] { PrintTable.DRAW_LIST },
            [PrintTable.CoverSheet] = new[] { PrintTable.CoverSheetStartList, PrintTable.OfficialStartLists },
            [PrintTable.PlannedProgram] = new[] { PrintTable.ShortProgram, PrintTable.html011, PrintTable.OfficialStartLists },
            [PrintTable.ProtocolHeadPage] = new[] { PrintTable.protocol_head, PrintTable.Datens1Db },
            [PrintTable.Results] = new[] { PrintTable.CategoryResults, PrintTable.C520, PrintTable.COMBINED_SF_PART },
            [PrintTable.ResultDetail] = new[] { PrintTable.ProtocolCategoryResultDetail, PrintTable.OC1111, PrintTable.ResultsDetails, PrintTable.famsegrllist },
            [PrintTable.SkaterResult] = new[] { PrintTable.ProtocolCategoryResultDetail, PrintTable.OC1111, PrintTable.ResultsDetails, PrintTable.famsegrllist },
            [PrintTable.NewPersonalBest] = new[] { PrintTable.PersonalBestErmittlung },
            [PrintTable.PersonalBest] = new[] { PrintTable.Report_List_Personal_Top_Scorer_1, PrintTable.SeasonBest },
            [PrintTable.SeasonBest] = new[] { PrintTable.Report_List_Season_Best_49, PrintTable.CompetitionStatisticSeasonBestScore },
            [PrintTable.MedalList] = new[] { PrintTable.MedalLists, PrintTable.MedalData },
            [PrintTable.MedalListsByEvent] = new[] { PrintTable.MedalListByEvent, PrintTable.MedalDataEvent },
            [PrintTable.MedalListByEvent] = new[] { PrintTable.MedalDataEvent },
            [PrintTable.MedalStandings] = new[] { PrintTable.MedalStanding, PrintTable.Seite30, PrintTable.OUC18A, PrintTable.CompetitionMedalist, PrintTable.WorldStanding },
            [PrintTable.FigureSkatingMedalStandings] = new[] { PrintTable.MedalStanding, PrintTable.Seite30, PrintTable.OUC18A, PrintTable.CompetitionMedalist, PrintTable.WorldStanding },
            [PrintTable.DeductionProtocol] = new[] { PrintTable.DEDUCTION_PROTOCOL },
            [PrintTable.JudgesSheetsSingleJudge] = new[] { PrintTable.ProtokollSingleJudgeFemale, PrintTable.JudgingSheet_Single, PrintTable.OfficialStartLists, PrintTable.html011, PrintTable.TSA },
            [PrintTable.JudgesSheetsSingleJudgeSingleSkater] = new[] { PrintTable.ProtokollSingleJudgeMale, PrintTable.JudgingSheet_Single, PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.html011, PrintTable.TSA },
            [PrintTable.JudgesSheetsAllJudges] = new[] { PrintTable.JudgesSheetsForSingleJudgeAllOneWithLineups, PrintTable.JudgingSheet_Long, PrintTable.OfficialStartLists, PrintTable.html011, PrintTable.TSA },
            [PrintTable.JudgesSheetsAllJudgesSingleSkater] = new[] { PrintTable.JudgesSheetsForSingleJudgeAllOneOneSkaterWithLineups, PrintTable.JudgingSheet_Long, PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.html011, PrintTable.TSA },
            [PrintTable.RefereeSheet] = new[] { PrintTable.Referee, PrintTable.RefereeSheetStyle, PrintTable.OfficialStartLists, PrintTable.TSA },
            [PrintTable.TechnicalControllerSheet] = new[] { PrintTable.Specialist, PrintTable.OfficialStartLists, PrintTable.html011 },
            [PrintTable.TechnicalControllerSheetSingleSkater] = new[] { PrintTable.Specialist, PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.html011 },
            [PrintTable.FirstTechnicalSpecialistSheet] = new[] { PrintTable.Specialist, PrintTable.OfficialStartLists, PrintTable.html011 },
            [PrintTable.FirstTechnicalSpecialistSheetSingleSkater] = new[] { PrintTable.Specialist, PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.html011 },
            [PrintTable.SecondTechnicalSpecialistSheet] = new[] { PrintTable.Specialist2, PrintTable.OfficialStartLists, PrintTable.html011 },
            [PrintTable.SecondTechnicalSpecialistSheetSingleSkater] = new[] { PrintTable.Specialist2, PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.html011 },
            [PrintTable.IsuTechnicalPanel] = new[] { PrintTable.TechnicalPanel1, PrintTable.TSA },
            [PrintTable.Judges] = new[] { PrintTable.TSA },
            [PrintTable.Schedule] = new[] { PrintTable.CompetitionSchedule, PrintTable.dataSchedule, PrintTable.TimeSchedule, PrintTable.dataScheduleCompetition },
            [PrintTable.TimeScheduleWithoutNames] = new[] { PrintTable.PreliminaryTimeScheduleWithoutNames, PrintTable.dataSchedule },
            [PrintTable.TimeScheduleWithoutNamesAll] = new[] { PrintTable.dataSchedule },
            [PrintTable.CalculationSetupVerificationForReferee] = new[] { PrintTable.CalculationSetupVerification, PrintTable.SetupVerification },
            [PrintTable.ListOfElementsSov] = new[] { PrintTable.ProtokollISUListofElementsMen, PrintTable.xdatalistofelements, PrintTable.TechnicalElementsDetailsAndScores },
            [PrintTable.PlannedProgramContentChecklist] = new[] { PrintTable.html044 },
            [PrintTable.EntryDataCheckList] = new[] { PrintTable.EntryDataChecklist, PrintTable.C21C1 },
            [PrintTable.EntryDataCheckListCouples] = new[] { PrintTable.EntryDataChecklistCouples },
            [PrintTable.EntryDataCheckListTeam] = new[] { PrintTable.EntryDataChecklistTeams },
            [PrintTable.EntryDataCheckListHeadShot] = new[] { PrintTable.EntryDataChecklistHeadShot, PrintTable.EntryDataCheckList },
            [PrintTable.EntryDataCheckListOfficials] = new[] { PrintTable.EntryDataChecklistOfficials, PrintTable.officials, PrintTable.OUC41 },
        };

        /// <summary>
        /// Builds the code name from the segment's default short name and parses it. Example: a
        /// short name of SP yields JUDGES_DETAILS_SP when that member exists. A short segment whose
        /// name has no matching member falls back to JUDGES_DETAILS_RD, and any other segment falls
        /// back to JUDGES_DETAILS_FS.
        /// </summary>
        private static PrintTable GetJudgesDetailsCode(Segment segment)
        {
            // The parse is case-sensitive, and Enum.IsDefined keeps only declared members. An
            // unexpected short name therefore always lands in the fallback instead of yielding an
            // undeclared value.
            return Enum.TryParse("JUDGES_DETAILS_" + segment.GetDefaultShortName(), out PrintTable code) && Enum.IsDefined(code)
                ? code
                : segment.IsShortSegment() ? PrintTable.JUDGES_DETAILS_RD : PrintTable.JUDGES_DETAILS_FS;
        }

        /// <summary>
        /// Chooses the discipline protocol code from the category type; IceDance and SoloIceDance
        /// share the dance code.
        /// </summary>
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
                // Every type not listed, including singles, uses the individuals code, so a newly
                // added category type lands here unless it gets its own case.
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
            // The attribute is found through the member's name, so printTable must be a declared
            // member of PrintTable; a combined or out-of-range value has no name to look up.
            string reportName = Enum.GetName(tableEnumType, printTable);
            // GetCustomAttributes(false) reads only the attributes placed directly on the enum
            // field.
            var reportCategoryAttribute = tableEnumType.GetField(reportName).GetCustomAttributes(false).OfType<ReportCategoryAttribute>().SingleOrDefault();
            
            // Example: a member marked List or Header returns true here, and a member marked
            // SimpleDocument returns true below. Any other category, or no attribute at all, gives
            // false.
            if (reportCategoryAttribute != null && (reportCategoryAttribute.Category == ReportCategory.List ||
                                                    reportCategoryAttribute.Category == ReportCategory.Header)) 
                return true;

            return reportCategoryAttribute != null &&
                   reportCategoryAttribute.Category == ReportCategory.SimpleDocument;
        }
    }
}
