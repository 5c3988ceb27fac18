/*
 * Sums segment points into one total per Entry from a list of ranked segment results. Both
 * overloads walk the ranks in order and skip results that have no entry. Any rank of zero or below
 * counts as zero points. When an entry appears more than once, its points are added to the running
 * total. The first overload reads points from a separate dictionary keyed by result, and the
 * second reads each rank's own TotalScore.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;

namespace MelbeVex.Calculation.Calculator
{
    public class CategoryPointsCalc : ICategoryPointsCalc
    {
        public IDictionary<Entry, decimal> CalculatePointsFor(IList<KeyValuePair<CompetitorResult, int>> segmentRanks, IDictionary<CompetitorResult, decimal> segmentPoints)
        {
            var categoryPointsPerEntry = new Dictionary<Entry, decimal>();
            // Deconstructs each pair into the result and its rank; a null result is skipped
            // through the null-conditional Entry access.
            foreach (var (segmentRank, rank) in segmentRanks)
            {
                var entry = segmentRank?.Entry;
                if (entry != null)
                {
                    var incomingPoints = 0.0m;
                    if (rank > 0)
                    {
                        // segmentPoints is only read for positive ranks, so it must hold every
                        // positively ranked result as a key; an absent key makes the indexer
                        // throw.
                        incomingPoints = segmentPoints[segmentRank];
                    }

                    // TryAdd seeds the total the first time an entry is seen, and later rows for
                    // the same entry add to it: 40.5 then 38.25 give 78.75.
                    if (!categoryPointsPerEntry.TryAdd(entry, incomingPoints))
                    {
                        categoryPointsPerEntry[entry] += incomingPoints;
                    }
                }
            }

            return categoryPointsPerEntry;
        }
        public IDictionary<Entry, decimal> CalculatePointsFor(IList<SegmentRank> segmentRanks)
        {
            var categoryPointsPerEntry = new Dictionary<Entry, decimal>();
            foreach (var segmentRank in segmentRanks)
            {
                var competitorResult = segmentRank.CompetitorResult;
                var entry = competitorResult?.Entry;
                if (entry != null)
                {
                    var incomingPoints = 0.0m;
                    // Same rule as the first overload, but the points come from the rank's
                    // TotalScore instead of a lookup, so no dictionary key is required.
                    if (segmentRank.Rank > 0)
                    {
                        incomingPoints = segmentRank.TotalScore;
                    }

                    if (!categoryPointsPerEntry.TryAdd(entry, incomingPoints))
                    {
                        categoryPointsPerEntry[entry] += incomingPoints;
                    }
                }
            }

            return categoryPointsPerEntry;
        }
    }
}
