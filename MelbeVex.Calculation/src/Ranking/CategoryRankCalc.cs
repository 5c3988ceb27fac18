/*
 * Builds the overall category standings up to a given segment. CalculateRanking runs four steps on
 * the shared list field in a fixed order, and each step reads what the previous one wrote. First
 * it collects each competitor's segment ranks from the given segment back to the first. Then it
 * computes category points and assigns ranks after sorting with CategoryPointsComparer. Finally it
 * re-sorts for display and flags personal and season bests. The factory and logging properties
 * must be set before any call, and each call replaces the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Ranking
{
    public class CategoryRankCalc : ICategoryRankCalc
    {
        /// <summary>
        /// The segment the standings are computed up to; later segments of the category are
        /// ignored.
        /// </summary>
        private readonly Segment _segment;
        private List<CategoryRank> _categoryRankingList;

        public CategoryRankCalc(Segment segment)
        {
            _segment = segment;
            _categoryRankingList = new List<CategoryRank>();
        }

        public ICategoryPointsCalcFactory CategoryPointsCalcFactory { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        public IEnumerable<CategoryRank> CalculateRanking()
        {
            return CalculateRanking("Unknown");
        }

        public IEnumerable<CategoryRank> CalculateRanking(string reason)
        {
            var traceLog = LoggingWrapper.TraceStart("Calculate Category Ranking: " + reason);

            var sw = new Stopwatch();
            sw.Start();
            // This is the segment being ranked, or null when the category's segments do not
            // include _segment, in which case the list stays empty.
            var currentSegment = CreateList();

            CalcPoints(currentSegment);
            CalcRanks(currentSegment);
            SetBestPerformanceAndSortOrder();

            sw.Stop();
            LoggingWrapper.Info($"Calculate Category Ranking {reason} {sw.Elapsed}");
            LoggingWrapper.TraceStop(traceLog);
            return _categoryRankingList;
        }

        private void CalcPoints(Segment currentSegment)
        {
            // Points are computed from every segment rank of every competitor at once, and the
            // calculator goes back to its factory before the points are applied.
            var allSegmentRanks = _categoryRankingList.SelectMany(x => x.SegmentRanks).ToList();

            var calculator = CategoryPointsCalcFactory.Create();
            var points = calculator.CalculatePointsFor(allSegmentRanks);
            CategoryPointsCalcFactory.Dispose(calculator);

            // True when at least one competitor already has a rank in the current segment;
            // SkaterIsScoredInCurrentSegment receives its negation.
            var noOneHasScoringDone = _categoryRankingList.Select(categoryRank => categoryRank.GetSegmentRank(currentSegment)).Any(segmentRank => segmentRank != null);

            foreach (var categoryRank in _categoryRankingList)
            {
                if (points.ContainsKey(categoryRank.Entry))
                {
                    categoryRank.ScoreToBeat = points[categoryRank.Entry];
                    // A Score of -1 marks a competitor not counted in the current segment, while
                    // ScoreToBeat still gets the points so far. CalcRanks later turns -1 into rank
                    // 0 and score 0.
                    categoryRank.Score = SkaterIsScoredInCurrentSegment(categoryRank, !noOneHasScoringDone) ? points[categoryRank.Entry] : -1;
                }
                else
                {
                    categoryRank.Score = -1;
                }
            }
        }

        private void CalcRanks(Segment currentSegment)
        {
            // The highest Score comes first, so a -1 placeholder sorts below any non-negative
            // Score.
            _categoryRankingList = _categoryRankingList.OrderBy(detail => detail, new CategoryPointsComparer()).ToList();
            CategoryRank lastCategoryRank = null;
            // The counter advances for every ranked competitor, tied ones included, so ties leave
            // gaps: scores 150, 150, 140 get ranks 1, 1, 3.
            var rank = 1;
            var wdCount = GetWdCountInFree();
            var numberNotHaving = GetRemainingSkater(currentSegment);
            var isTeamCompetition = _segment.ParentCategory.ParentEvent.IsTeamCompetition;
            foreach (var categoryRank in _categoryRankingList)
            {
                var teamCompetitionScoreIsNotSet = categoryRank.Score == -1;
                if (teamCompetitionScoreIsNotSet || OverallStatusNotActive(categoryRank, isTeamCompetition))
                {
                    // Unscored or no longer active competitors get rank 0, do not advance the
                    // counter and do not become the tie reference.
                    categoryRank.Rank = 0;
                    if (teamCompetitionScoreIsNotSet)
                    {
                        categoryRank.Score = 0;
                    }
                }
                else
                {
                    // A competitor with SegmentReached false is placed after those still to skate
                    // and those withdrawn in the free segment. For example, at counter 4 with 2
                    // still to skate and 1 withdrawal, the rank becomes 7.
                    if (lastCategoryRank != null && ScoreAreEqualToLast(lastCategoryRank, categoryRank))
                    {
                        categoryRank.Rank = lastCategoryRank.Rank;
                    }
                    else if (categoryRank.SegmentReached == false)
                    {
                        // #15220: On competition that have reached Free Skate (i.e. even if the skater skipped 1st segment) the rank is set to the "before previous start number" + number not having + number of withdrawn during FS.
                        categoryRank.Rank = rank + numberNotHaving + wdCount;
                    }
                    else
                    {
                        categoryRank.Rank = rank;
                    }

                    rank++;
                    lastCategoryRank = categoryRank;
                }
            }
        }

        private Segment CreateList()
        {
            Segment currentSegment = null;
            _categoryRankingList = new List<CategoryRank>();
            var detailDictionary = new Dictionary<Competitor, CategoryRank>();
            var calculator = SegmentRankingCalcFactory.Create();
            // Walks the segments last to first and skips those after _segment, so ranks are
            // gathered for _segment and every earlier segment.
            foreach (var iter in _segment.ParentCategory.Segments.Reverse())
            {
                if (!iter.Equals(_segment) && currentSegment == null)
                {
                    continue;
                }

                // Set once, on reaching _segment; every CategoryRank built below points to it.
                currentSegment ??= iter;

                foreach (var result in calculator.CalculateRank(iter, "Category Rank Calc").ToList())
                {
                    var competitorResult = result.CompetitorResult;

                    // In individual events, an inactive entry's status is recomputed with
                    // GetStatus(false) and written to both the segment rank and the competitor
                    // result.
                    if (competitorResult.Entry.Status != EntryStatus.Active && !(currentSegment.ParentCategory.ParentEvent.IsTeamCompetition))
                    {
                        //#9350: Need to save the state of the skater previous status for correct calculation in 10900 and 10901
                        var status = competitorResult.GetStatus(false);
                        result.Status = status;
                        competitorResult.Status = status;
                    }

                    if (detailDictionary.ContainsKey(result.Competitor))
                    {
                        detailDictionary[result.Competitor].SegmentRanks.Add(result);
                        // Kept in segment SortOrder so the last element is the latest segment,
                        // which CategoryPointsComparer relies on. It also lets tie checks compare
                        // ranks segment by segment in the same order.
                        detailDictionary[result.Competitor].SegmentRanks = detailDictionary[result.Competitor].SegmentRanks.OrderBy(rank => rank.Segment.SortOrder).ThenBy(rank => rank.Segment.SegmentType).ToList();
                    }
                    else
                    {
                        var category = currentSegment.ParentCategory;
                        var categoryRank = new CategoryRank
                        {
                            Entry = category.GetEntry(result.Competitor),
                            Category = category,
                            SegmentRanks = new List<SegmentRank> { result },
                            Segment = currentSegment
                        };
                        detailDictionary.Add(result.Competitor, categoryRank);
                    }
                }
            }

            SegmentRankingCalcFactory.Dispose(calculator);
            _categoryRankingList.AddRange(detailDictionary.Values);
            return currentSegment;
        }

        private static BestPerformance GetBestPerformance(CategoryRank categoryRank)
        {
            var ret = new BestPerformance();

            if (categoryRank.Competitor.Statistic == null)
            {
                return ret;
            }

            var personalBestTotal = categoryRank.Competitor.Statistic.PersonalBestTotal;

            var scoreTotal = categoryRank.Score;
            // A stored total of 0 counts as no record, so nothing is flagged; otherwise the score
            // must strictly exceed it. For example, a best of 180.0 and a score of 182.3 flag a
            // new personal best.
            if (personalBestTotal != 0 && personalBestTotal < scoreTotal)
            {
                ret.NewPersonalBest = true;
            }

            var seasonBestTotal = categoryRank.Competitor.Statistic.SeasonBestTotal;
            if (seasonBestTotal != 0 && seasonBestTotal < scoreTotal)
            {
                ret.NewSeasonBest = true;
            }

            return ret;
        }

        private int GetRemainingSkater(Segment? currentSegment = null)
        {
            var wdCount = 0;

            // Zero when there is no current segment or it is the first segment; otherwise it
            // counts competitors whose current-segment result still needs to run.
            if (currentSegment?.IsFirstSegment() ?? true)
            {
                return wdCount;
            }

            foreach (var categoryRank in _categoryRankingList)
            {
                var currentSegmentRank = categoryRank.SegmentRanks.FirstOrDefault(segmentRank1 => segmentRank1.Segment.Equals(currentSegment));
                if (currentSegmentRank != null && currentSegmentRank.CompetitorResult.NeedsToRun())
                {
                    wdCount += 1;
                }
            }

            return wdCount;
        }

        private int GetWdCountInFree()
        {
            // Counts withdrawn segment ranks in free segments across all competitors.
            return _categoryRankingList.Sum(categoryRank => categoryRank.SegmentRanks.Count(rank => rank.Segment.IsFreeSegment() && rank.Status == PerformanceStatus.WithDrawn));
        }
        
        /// <summary>
        /// True when any of the entry's results, in a segment up to this rank's segment, is not
        /// active or has an entry IRM in a team event. In individual events it is also true when
        /// the entry has any IRM; results in later segments are ignored.
        /// </summary>
        private static bool OverallStatusNotActive(CategoryRank categoryRank, bool isTeamCompetition)
        {
            // If the skater has withdrawn from competition
            return categoryRank.Entry.Results.Any(compResult => (compResult.Status != PerformanceStatus.Active || compResult.HasEntryIrmDuringTeamEvent(isTeamCompetition)) && !(compResult.ParentSegment.SortOrder > categoryRank.Segment.SortOrder)) ||
                   // Skaters absent due to IRM should not be shown at all in team competition #14647
                   (!isTeamCompetition && categoryRank.Entry.HasIrm());
        }

        private static bool ScoreAreEqualToLast(CategoryRank categoryRankLast, CategoryRank categoryRank)
        {
            // A tie needs the same Score and the same rank in each segment, in list order; for
            // example, two competitors on 150 with segment ranks 2,1 and 1,2 get different ranks.
            if (categoryRankLast.Score != categoryRank.Score)
            {
                return false;
            }

            var lastRanks = categoryRankLast.SegmentRanks.Select(x => x.Rank);
            var ranks = categoryRank.SegmentRanks.Select(x => x.Rank);
            return lastRanks.SequenceEqual(ranks);
        }

        private void SetBestPerformanceAndSortOrder()
        {
            // CategoryRankingComparer decides the display order, and the SortOrder numbers from 1
            // follow it independently of Rank.
            _categoryRankingList = _categoryRankingList.OrderBy(detail => detail, new CategoryRankingComparer()).ToList();
            var orderNumber = 1;
            foreach (var categoryRank in _categoryRankingList)
            {
                categoryRank.SortOrder = orderNumber++;
                categoryRank.BestPerformance = GetBestPerformance(categoryRank);
            }
        }

        private static bool SkaterIsScoredInCurrentSegment(CategoryRank categoryRank, bool noOneHasScoringDone)
        {
            var currentSegmentRank = categoryRank.SegmentRanks.FirstOrDefault(segmentRank => segmentRank.Segment.Equals(categoryRank.Segment)); ;

            // Without a rank in its own segment, the result is the negation of the flag, which is
            // true only when some other competitor has a rank in the current segment. With a rank,
            // the result is true once that performance no longer needs to run.
            return currentSegmentRank == null ? noOneHasScoringDone == false : currentSegmentRank.CompetitorResult.NeedsToRun() == false;
        }
    }
}
