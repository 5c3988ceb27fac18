/*
 * Builds the ranking of one segment from each competitor result's stored legacy rank and the
 * totals reported by an executed-program calculator. All overloads reach the four-argument
 * CalculateRank, which makes one SegmentRank per result and copies rank and qualification data
 * when a legacy rank exists. It fills points unless the result is upcoming, then flags new bests.
 * Finally it sorts with SegmentRankingComparer and assigns sort orders and equal-rank flags.
 * ExecutedProgramCalcFactory must be set before ranking a segment that has non-upcoming results,
 * and each calculator it creates is handed back through its Dispose.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Osis.Calculation
{
    public class SegmentRankingCalcLegacy : ISegmentRankingCalc
    {
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public IEnumerable<SegmentRank> CalculateRank(Segment segment)
        {
            return CalculateRank(segment, "Unknown");
        }

        /// <summary>
        /// The reason argument has no effect on the ranking.
        /// </summary>
        public IEnumerable<SegmentRank> CalculateRank(Segment segment, string reason)
        {
            return CalculateRank(segment, new JudgeOnly(), reason);
        }

        public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly)
        {
            return CalculateRank(segment, judgeOnly, "Unknown");
        }

        public IEnumerable<SegmentRank> CalculateRank(Segment segment, JudgeOnly judgeOnly, string reason)
        {
            var segmentRankingList = new List<SegmentRank>();
            foreach (var result in segment.CompetitorResults)
            {
                var segmentRank = new SegmentRank
                {
                    CompetitorResult = result,
                    Competitor = result.Entry.Competitor,
                    Segment = result.ParentSegment,
                    Status = result.GetStatus(true)
                };
                // Without a legacy rank, Rank, InternalRank, TeamPoints and the qualification
                // flags keep their defaults.
                if (result.CompetitorResultRankLegacy != null)
                {
                    segmentRank.InternalQualifiedForNextRound =
                        result.CompetitorResultRankLegacy.InternalQualifiedForNextRound;
                    segmentRank.InternalRank = result.CompetitorResultRankLegacy.InternalRank;
                    segmentRank.TeamPoints = result.CompetitorResultRankLegacy.TeamPoints;
                    segmentRank.QualifiedForNextRound = result.CompetitorResultRankLegacy.QualifiedForNextRound;
                    segmentRank.Rank = result.CompetitorResultRankLegacy.Rank;
                }
                FillPoints(segmentRank, result, judgeOnly);

                // Must follow FillPoints because the check compares against TotalScore.
                segmentRank.BestPerformance = CheckForBestPerformance(segmentRank);
                segmentRankingList.Add(segmentRank);
            }

            segmentRankingList = segmentRankingList.OrderBy(_ => _, new SegmentRankingComparer(false)).ToList();
            // SortOrder and InternalSortOrder both run 1, 2, 3 over the sorted list, independent
            // of Rank.
            var sortOrder = 1;
            SegmentRank segmentRankLast = null;
            foreach (var segmentRank in segmentRankingList)
            {
                segmentRank.SortOrder = sortOrder++;
                segmentRank.InternalSortOrder = segmentRank.SortOrder;
                // Reset on each entry before the check, while the previous entry can still be set
                // true; for ranks 1, 2, 2, 4 only the second and third entries end up flagged.
                segmentRank.IsRankEqual = false;
                if (segmentRankLast != null)
                {
                    if (segmentRankLast.Rank == segmentRank.Rank)
                    {
                        segmentRankLast.IsRankEqual = true;
                        segmentRank.IsRankEqual = true;
                    }
                }
                segmentRankLast = segmentRank;
            }

            return segmentRankingList;
        }

        private static BestPerformance CheckForBestPerformance(SegmentRank segmentRank)
        {
            var bestPerformance = new BestPerformance();
            var competitorResult = segmentRank.CompetitorResult;
            // Statistics come from the competitor returned here rather than directly from
            // segmentRank.Competitor; a null result or missing statistics leaves both flags false.
            var competitor = segmentRank.Competitor.GetParticipatingCompetitor(segmentRank.Segment,
                competitorResult.Competitor);

            if (competitor?.Statistic == null)
            {
                return bestPerformance;
            }

            // Free segments compare against the free-program best, all other segments against the
            // short-program best.
            var bestPersonal = segmentRank.Segment.IsFreeSegment()
                ? competitor.Statistic?.PersonalBestFree
                : competitor.Statistic?.PersonalBestShort;
            var totalScore = segmentRank.TotalScore;
            // Zero means no stored best; the test is strict, so a short best of 70.00 is beaten by
            // 70.01 but not matched by 70.00.
            if (bestPersonal != decimal.Zero)
            {
                if (bestPersonal < totalScore)
                {
                    bestPerformance.NewPersonalBest = true;
                }
            }

            // Same choice and rule as above, applied to season bests.
            var bestSeasonal = segmentRank.Segment.IsFreeSegment()
                ? competitor.Statistic?.SeasonBestFree
                : competitor.Statistic?.SeasonBestShort;
            if (bestSeasonal != decimal.Zero)
            {
                if (bestSeasonal < totalScore)
                {
                    bestPerformance.NewSeasonBest = true;
                }
            }

            return bestPerformance;
        }

        private void FillPoints(SegmentRank segmentRank, CompetitorResult result, JudgeOnly judgeOnly)
        {
            // Points are not filled while the status is Upcoming; for that status the
            // score fields keep their defaults, which the best-performance check then compares
            // against.
            if (segmentRank.Status == PerformanceStatus.Upcoming)
            {
                return;
            }

            // One calculator per result, returned to the factory at the end of this method.
            var exc = ExecutedProgramCalcFactory.Create(result.ExecutedProgram);
            var executedProgramValue = exc.GetExecutedProgramValue(judgeOnly);
            segmentRank.TotalDeductions = executedProgramValue.TotalDeduction;
            // The internal totals receive the same values as the public ones here.
            segmentRank.InternalTotalDeductions = segmentRank.TotalDeductions;
            segmentRank.TotalElementScore = executedProgramValue.TotalElementScoreTrimmed;
            segmentRank.InternalTotalElementScore = executedProgramValue.TotalElementScoreTrimmed;
            segmentRank.TotalComponentScore = executedProgramValue.TotalProgramComponentScoreTrimmed;
            segmentRank.InternalTotalComponentScore = executedProgramValue.TotalProgramComponentScoreTrimmed;
            segmentRank.TotalScore = executedProgramValue.TotalScore;
            segmentRank.InternalTotalScore = executedProgramValue.TotalScore;
            ExecutedProgramCalcFactory.Dispose(exc);
        }
    }
}
