/*
 * Orders category ranks for a standings list: null entries come first, then a higher total Score
 * comes first. Ties on Score are broken segment by segment. The walk starts at the later of the
 * two competitors' last recorded segments and goes back through the category's earlier segments. A
 * competitor with a result in a segment beats one without, then the higher segment TotalScore
 * wins, then the lower segment Rank. The result is 0 only when every segment back to the first
 * leaves the two level.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Ranking
{
    public class CategoryPointsComparer : IComparer<CategoryRank>
    {
        public int Compare(CategoryRank x, CategoryRank y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }

            if (y == null)
            {
                return 1;
            }

            if (x.Score != y.Score)
            {
                // The arguments are swapped so the higher Score sorts first; for example x 180.5
                // against y 175.2 gives a negative result, so x comes ahead.
                return y.Score.CompareTo(x.Score);
            }

            var s = GetLastSegment(x, y);

            return CompareBySegmentRanks(x.SegmentRanks, y.SegmentRanks, s);
        }

        private int CompareBySegmentRanks(IReadOnlyCollection<SegmentRank> xSegmentRanks, IReadOnlyCollection<SegmentRank> ySegmentRanks, Segment segment)
        {
            if (xSegmentRanks == null && ySegmentRanks == null)
            {
                return 0;
            }

            if (ySegmentRanks == null)
            {
                return -1;
            }

            if (xSegmentRanks == null)
            {
                return 1;
            }

            var x = xSegmentRanks.FirstOrDefault(rank => rank.Segment.Equals(segment));
            var y = ySegmentRanks.FirstOrDefault(rank => rank.Segment.Equals(segment));

            if (x == null && y == null)
            {
                // This means that we could not find any performance on current segment
                // e.g. Calculate Group Rank before free is starting
                return ComparePreviousSegment(xSegmentRanks, ySegmentRanks, segment);
            }
            
            if (y == null)
            {
                // Give higher priority to x, since it has a valid rank and y is not
                return -1;
            }

            if (x == null)
            {
                // Give higher priority to y, since it has a valid rank and x is not
                return 1;
            }


            // With equal category Score, the higher segment TotalScore comes first; for example x
            // 98.4 against y 97.1 in the free segment puts x ahead.
            if (!x.TotalScore.Equals(y.TotalScore))
            {
                return y.TotalScore.CompareTo(x.TotalScore);
            }

            if (!x.Rank.Equals(y.Rank))
            {
                // The lower segment rank number comes first.
                return x.Rank.CompareTo(y.Rank);
            }

            // Both combined score and rank are the same, check previous segment
            return ComparePreviousSegment(xSegmentRanks, ySegmentRanks, segment);
        }

        private int ComparePreviousSegment(IReadOnlyCollection<SegmentRank> xSegmentRanks, IReadOnlyCollection<SegmentRank> ySegmentRanks, Segment segment)
        {
            // The recursion ends when the category reports no segment before this one.
            var previousSegment = segment.ParentCategory.GetPreviousSegment(segment);
            if (previousSegment != null)
            {
                return CompareBySegmentRanks(xSegmentRanks, ySegmentRanks, previousSegment);
            }

            return 0;
        }

        /// <summary>
        /// Takes each competitor's last segment rank, which is the latest segment when the list is
        /// kept in segment SortOrder. It returns the one with the higher SortOrder, or whichever
        /// exists if only one does.
        /// </summary>
        private static Segment GetLastSegment(CategoryRank x, CategoryRank y)
        {
            var sx = x.SegmentRanks.LastOrDefault()?.Segment;
            var sy = y.SegmentRanks.LastOrDefault()?.Segment;

            if (sx != null && sy != null)
            {
                if (sx.SortOrder < sy.SortOrder)
                {
                    return sy;
                }

                return sx;
            }

            return sx ?? sy;
        }
    }
}
