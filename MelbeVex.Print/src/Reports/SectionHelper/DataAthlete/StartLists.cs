/*
 * Builds the rows of a segment's start list by walking the segment's computed time schedule in
 * order. Competitor slots become athlete rows, enriched with the start number, a withdrawal
 * marker, and the rank and score from the previous segment. Ice resurfacing and warm-up slots
 * become label rows, but only for three official start list codes. The legend cache and all three
 * factories are assigned from outside and must be set before CreateAthletes runs. Calculators and
 * builders are created through their factories and handed back to them straight after one use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(
        PrintTable.OfficialStartListsSinglesAndPairSkating,
        PrintTable.OfficialStartListsSingles,
        PrintTable.CompleteStartListsMsa,
        PrintTable.OfficialStartLists,
        PrintTable.CompleteStartListsTeam,
        PrintTable.CompleteStartListsSky,
        PrintTable.CompleteStartListsPontos,
        PrintTable.ProtocolsStartListsPortrait,
        PrintTable.CompleteStartListsFSIneligable,
        PrintTable.OfficialStartListsSinglesAndPairSkatingDirectorView,                //Directors view
        PrintTable.OfficialStartListsPair
        )]
    public class StartLists : IDataAthleteSectionCreator
    {
        private readonly PrintTable _orisCode;
        private readonly Segment _segment;
        /// <summary>
        /// Starts empty and is refilled by CreateAthletes only when the segment has a predecessor;
        /// GetShortInformation reads it for each competitor row.
        /// </summary>
        private IList<CategoryRank> _previousRanks = new List<CategoryRank>();
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
        public ICompetitorDataAthleteFactory CompetitorDataAthleteFactory { get; set; }
        public ILegendTypeCache LegendTypeCache { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public StartLists(PrintTable orisCode, Segment segment)
        {
            _orisCode = orisCode;
            _segment = segment;
        }

        public IList<dataAthlete> CreateAthletes()
        {
            var dataAthlete = new List<dataAthlete>();

            // The legend cache is shared state, and clearing it first means that legend entries
            // such as WithDrawn reflect only this run.
            LegendTypeCache.Clear();

            var scheduleCalc = SegmentScheduleCalcFactory.Create();
            var schedule = scheduleCalc.CreateTimeSchedule(_segment);
            SegmentScheduleCalcFactory.Dispose(scheduleCalc);
            // The ranking of the segment before this one supplies RankShort and Pts; for a first
            // segment the list stays empty and those fields stay unset.
            var previousSegment = _segment.ParentCategory.GetPreviousSegment(_segment);
            if (previousSegment != null)
            {
                var prevRankCalc = CategoryRankCalcFactory.Create(previousSegment);
                _previousRanks = prevRankCalc.CalculateRanking().ToList();
                CategoryRankCalcFactory.Dispose(prevRankCalc);
            }

            // A schedule without times yields an empty list, not null.
            if (schedule.Times == null)
            {
                return dataAthlete;
            }

            foreach (var time in schedule.Times)
            {
                switch (time.Type)
                {
                    case TimeEntry.Types.Competitor:
                        var competitorResult = time.CompetitorResult;
                        if (competitorResult != null)
                        {
                            var athlete = DataAthlete(competitorResult);
                            // A null row means no participating competitor was resolved for that
                            // result, and the slot is skipped.
                            if (athlete != null)
                            {
                                FillDataAthleteDetailsFrom(competitorResult, athlete);
                                FillScoresFromShortSegment(competitorResult, athlete);
                                dataAthlete.Add(athlete);
                            }
                        }
                        break;
                    case TimeEntry.Types.IceResurfacing:
                        // Non-competitor slots print only for these three codes, so every other
                        // listed code shows competitors alone.
                        if (_orisCode == PrintTable.OfficialStartListsSinglesAndPairSkating || _orisCode == PrintTable.OfficialStartListsSingles || _orisCode == PrintTable.OfficialStartListsPair)
                        {
                            dataAthlete.Add(NewIceResurfacing());
                        }
                        break;
                    case TimeEntry.Types.Warmup:
                        if (_orisCode == PrintTable.OfficialStartListsSinglesAndPairSkating || _orisCode == PrintTable.OfficialStartListsSingles || _orisCode == PrintTable.OfficialStartListsPair)
                        {
                            dataAthlete.Add(NewWarmUpGroup(time.WarmupGroup));
                        }
                        break;
                    // Any schedule entry type outside the three handled ones stops the whole build
                    // with an exception.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return dataAthlete;
        }

        private dataAthlete DataAthlete(CompetitorResult result)
        {
            // Resolves the competitor who takes part in this segment from the entry and the
            // result's competitor, and a null result leaves the slot out.
            var competitor = result.Entry.Competitor.GetParticipatingCompetitor(_segment, result.Competitor);

            if (competitor == null)
            {
                return null;
            }

            var category = _segment.ParentCategory;
            var competitionEvent = category.ParentEvent;
            
            var csaFactory = CompetitorDataAthleteFactory.CreateFor(competitor, category);
            var tu = csaFactory.CreateFor();
            CompetitorDataAthleteFactory.Dispose(csaFactory);

            // Rows outside team competitions carry no team name.
            if (!competitionEvent.IsTeamCompetition)
            {
                return tu;
            }

            var competitionSetting = competitionEvent.CompetitionSetting;
            // The team name is blanked only for the CompleteStartListsMsa code in youth
            // competitions from Season2122 onwards; every other team case prints the entry
            // competitor's name.
            var showTeamName = competitionSetting.IsYouthCompetition() && competitionSetting.Season >= Season.Season2122;
            
            tu.TeamName = showTeamName && _orisCode == PrintTable.CompleteStartListsMsa ? null : result.Entry.Competitor.GetName();
            return tu;
        }

        private void FillDataAthleteDetailsFrom(CompetitorResult competitorResult, dataAthlete dataAthlete)
        {
            // Team entries get no ID, so the ID field is filled only for individual competitors.
            if (!(competitorResult.Entry.Competitor is Team))
            {
                dataAthlete.ID = competitorResult.Entry.Competitor.Id.ToPrintId();
            }

            if (competitorResult.Status == PerformanceStatus.WithDrawn)
            {
                // Withdrawn performances print WD in place of a start number and register the
                // matching legend line.
                dataAthlete.StartNo = "WD";
                LegendTypeCache.AddToLegend(LegendType.WithDrawn);
            }
            else
            {
                dataAthlete.StartNo = competitorResult.StartNumber.ToPrintSortOrder();
            }

            // Event holds the name of the category type's enum value, or null when the entry has
            // no category.
            dataAthlete.Event = competitorResult.Entry.Category?.Type.ToString();
        }

        private void FillScoresFromShortSegment(CompetitorResult competitorResult, dataAthlete dataAthlete)
        {
            GetShortInformation(competitorResult, dataAthlete);
        }

        private void GetShortInformation(CompetitorResult competitorResult, dataAthlete dataAthlete)
        {
            // Matching is done on the entry Id, so a competitor missing from the previous ranking
            // keeps RankShort and Pts empty.
            var result = _previousRanks.FirstOrDefault(e => Equals(e.Entry.Id, competitorResult.Entry.Id));
            if (result == null)
                return;

            var rank = result.Rank;
            var score = result.Score;
            // A rank of 0 is treated as no rank and leaves both fields empty.
            if (rank == 0)
                return;

            // Invariant culture keeps the rank digits independent of the machine's locale.
            dataAthlete.RankShort = rank.ToString(CultureInfo.InvariantCulture);
            dataAthlete.Pts = score.ToPrintScore();
        }

        private static dataAthlete NewIceResurfacing()
        {
            return new dataAthlete { Name = "Ice Resurfacing" };
        }

        private static dataAthlete NewWarmUpGroup(int tempWarmUpGroup)
        {
            // For example, group 2 gives the label Warm-Up Group 2.
            return new dataAthlete { Name = "Warm-Up Group " + tempWarmUpGroup };
        }
    }
}
