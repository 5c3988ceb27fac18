/*
 * Builds a category-wide ranking for the parent category of one segment. It merges the segment
 * ranks of every segment in that category into one entry per competitor, then copies score and
 * rank from each entry's stored legacy rank instead of recomputing them. CalculateRanking first
 * runs CreateList, which gets a segment ranking calculator from SegmentRankingCalcFactory (it must
 * be set beforehand) and hands it back to that factory when done. It then flags new personal or
 * season bests against the competitor's stored totals, sorts with CategoryRankingComparer and
 * numbers SortOrder from 1.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Osis.Calculation
{
    public class CategoryRankCalcLegacy : ICategoryRankCalc
    {
        private readonly Segment _segment;
        /// <summary>
        /// Replaced with a fresh list on each CreateList call, so repeated CalculateRanking calls
        /// do not pile up entries.
        /// </summary>
        private List<CategoryRank> _categoryRankingList;

        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        public CategoryRankCalcLegacy(Segment segment)
        {
            _segment = segment;
            _categoryRankingList = new List<CategoryRank>();
        }

        public IEnumerable<CategoryRank> CalculateRanking()
        {
            // Must run first because the loop below works on the list CreateList fills.
            CreateList();
            foreach (var categoryRank in _categoryRankingList)
            {
                // Entries without a legacy rank keep default Score, Rank and BestPerformance but
                // are still sorted and numbered.
                if (categoryRank.Entry.EntryRankLegacy != null)
                {
                    categoryRank.Score = categoryRank.Entry.EntryRankLegacy.CategoryPoints;
                    categoryRank.Rank = categoryRank.Entry.EntryRankLegacy.Rank;
                    // Runs after Score is assigned because GetBestPerformance compares the stored
                    // totals against it.
                    categoryRank.BestPerformance = GetBestPerformance(categoryRank);
                }
            }

            _categoryRankingList = _categoryRankingList.OrderBy(_ => _, new CategoryRankingComparer()).ToList();
            // SortOrder is the 1-based position after sorting, so three entries get 1, 2, 3 even
            // when two share a Rank.
            var sortOrder = 1;
            foreach (var categoryRank in _categoryRankingList)
            {
                categoryRank.SortOrder = sortOrder++;
            }

            return _categoryRankingList;
        }

        /// <summary>
        /// The reason argument has no effect on the result.
        /// </summary>
        public IEnumerable<CategoryRank> CalculateRanking(string reason)
        {
            return CalculateRanking();
        }

        private void CreateList()
        {
            _categoryRankingList = new List<CategoryRank>();
            // Keyed by competitor, so a competitor appearing in several segments ends up as one
            // CategoryRank holding all of their segment ranks, in the order the segments were
            // visited.
            var categoryRanks = new Dictionary<Infrastructure.DomainModel.Athletes.Competitor, CategoryRank>();
            var segmentRankCalc = SegmentRankingCalcFactory.Create();
            foreach (var segment in _segment.ParentCategory.Segments)
            {
                var segmentRankingList = segmentRankCalc.CalculateRank(segment).ToList();
                foreach (var segmentRank in segmentRankingList)
                {
                    if (categoryRanks.ContainsKey(segmentRank.Competitor))
                    {
                        categoryRanks[segmentRank.Competitor].SegmentRanks.Add(segmentRank);
                    }
                    else
                    {
                        // Segment is the segment this calculator was built for, not necessarily
                        // the one this segment rank came from.
                        var categoryRank = new CategoryRank
                        {
                            Entry = _segment.ParentCategory.GetEntry(segmentRank.Competitor),
                            Category = _segment.ParentCategory,
                            SegmentRanks = new List<SegmentRank> { segmentRank },
                            Segment = _segment
                        };
                        categoryRanks.Add(segmentRank.Competitor, categoryRank);
                    }
                }
            }
            SegmentRankingCalcFactory.Dispose(segmentRankCalc);
            _categoryRankingList.AddRange(categoryRanks.Values);
        }

        private BestPerformance GetBestPerformance(CategoryRank categoryRank)
        {
            var bestPerformance = new BestPerformance();
            if (categoryRank.Competitor.Statistic == null)
            {
                return bestPerformance;
            }

            var cp = categoryRank.Competitor.Statistic.PersonalBestTotal;
            var score = categoryRank.Score;
            // A stored total of zero counts as no previous best; the comparison is strict, so with
            // a personal best of 150.00 a score of 152.30 sets the flag but 150.00 does not.
            if (cp != decimal.Zero)
            {
                if (cp < score)
                {
                    bestPerformance.NewPersonalBest = true;
                }
            }

            // Same rule as above, applied to the season best total.
            var cp2 = categoryRank.Competitor.Statistic.SeasonBestTotal;
            if (cp2 != decimal.Zero)
            {
                if (cp2 < score)
                {
                    bestPerformance.NewSeasonBest = true;
                }
            }
            return bestPerformance;
        }
    }
}
