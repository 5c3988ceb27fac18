using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Odf.Builder.Helper;

namespace MelbeVex.Odf.Schema
{
    public partial class resultItemResultType
    {
        public resultItemResultType()
        {
        }

        /// <summary>
        /// The result of one segment inside a cumulative row: a ranked segment carries its rank and
        /// points, an unranked one the invalid result mark given by the caller.
        /// </summary>
        public resultItemResultType(SegmentRank segmentRank, string invalidResultMark)
        {
            SortOrder = segmentRank.SortOrder.ToOdfSortOrder();
            if (segmentRank.Rank > 0)
            {
                Rank = segmentRank.Rank.ToString();
                ResultType = "POINTS";
                Result = segmentRank.TotalScore.ToOdfScore();
            }
            else
            {
                ResultType = "IRM";
                IRM = invalidResultMark;
            }
        }
    }
}
