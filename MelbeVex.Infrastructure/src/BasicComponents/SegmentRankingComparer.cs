/*
 * Orders segment ranks for result lists, and a constructor flag chooses internal or public values
 * at each step. The keys are applied in order: nulls first, then results that do not need to run
 * before those that do, then status, then rank. Next comes start number, but only for skaters who
 * still need to run. The final keys are NOC sort code and competitor name. With useInternal set,
 * the comparer uses the competitor result status and InternalRank; otherwise it uses the segment
 * status, adjusted for team events, and Rank.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.BasicComponents
{
    /// <summary>
    /// A SegmentRankingComparer compares segment ranks.
    /// </summary>
    public class SegmentRankingComparer: IComparer<SegmentRank>
    {
        /// <summary>
        /// This is fixed at construction, so one comparer instance applies the same internal or
        /// public keys to every comparison.
        /// </summary>
        private readonly bool _useInternal;

        public SegmentRankingComparer(bool useInternal = false)
        {
            _useInternal = useInternal;
        }

        public int Compare(SegmentRank x, SegmentRank y)
        {
            if (x == null && y == null)
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            // > 0, results in Descending order
            var result = CompareSkaterNeedsToRun(x, y);
            if (result != 0)
                return result;

            if (_useInternal)
            {
                result = x.CompetitorResult.Status.CompareTo(y.CompetitorResult.Status);
                if (result != 0)
                    return result;
            }
            else
            {
                // In a team competition, a segment status other than Active is replaced by the
                // competitor result status, and Active is kept as is.
                var isTeamCompetition = x.Segment.ParentCategory.ParentEvent.IsTeamCompetition;
                var xStatus = x.Status;
                if (isTeamCompetition && x.Status != PerformanceStatus.Active)
                    xStatus = x.CompetitorResult.Status;
                var yStatus = y.Status;
                if (isTeamCompetition && y.Status != PerformanceStatus.Active)
                    yStatus = y.CompetitorResult.Status;

                result = xStatus.CompareTo(yStatus);
                if (result != 0)
                    return result;
            }

            if (_useInternal)
            {
                result = x.InternalRank.CompareTo(y.InternalRank);
                if (result != 0)
                    return result;
            }
            else
            {
                result = x.Rank.CompareTo(y.Rank);
                if (result != 0)
                    return result;
            }

            result = x.CompetitorResult.StartNumber.CompareTo(y.CompetitorResult.StartNumber);
            // Only x is checked because CompareSkaterNeedsToRun already returned 0, so both
            // results agree on NeedsToRun. Example: two skaters still to run with start numbers 3
            // and 7 give -1, so start order decides before NOC code.
            if (result != 0 && x.CompetitorResult.NeedsToRun())
                return result;

            if (_useInternal)
            {
                if (x.InternalRank != y.InternalRank) 
                    return x.InternalRank.CompareTo(y.InternalRank);

                return CompareByNocCode(x.CompetitorResult, y.CompetitorResult);
            }
            // Ranks already compared equal above, so this falls through to the NOC code and name
            // tie-break.
            if (x.Rank != y.Rank)
                return x.Rank.CompareTo(y.Rank);

            return CompareByNocCode(x.CompetitorResult, y.CompetitorResult);
        }

        private static int CompareByNocCode(CompetitorResult x, CompetitorResult y)
        {

var strX = x.Entry.Competitor.GetNocSortCode();
var strY = y.Entry.Competitor.GetNocSortCode();

            // NOC sort codes sort ascending here, unlike the officials comparer. Equal codes fall
            // back to competitor name.
            if (strX != strY)
                return string.Compare(strX, strY, StringComparison.CurrentCulture);

            return string.Compare(x.Entry.Competitor.GetName(), y.Entry.Competitor.GetName(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// // > 0, results in Descending order
        /// </summary>
        private static int CompareSkaterNeedsToRun(SegmentRank x, SegmentRank y)
        {
            // Returning 1 when only x needs to run places skaters still to perform after those who
            // already have results.
            var skaterXNeedsToRun = x.CompetitorResult.NeedsToRun();
            var skaterYNeedsToRun = y.CompetitorResult.NeedsToRun();

            if (skaterXNeedsToRun == skaterYNeedsToRun)
                return 0;

            if (skaterXNeedsToRun)
                return 1;

            return -1;
        }
    }
}
