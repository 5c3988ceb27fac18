/*
 * Produces medalType entries for a category once its last segment is finished. It ranks that
 * segment, then emits one medal per ranking entry placed first to third, with the segment date,
 * result unit code, medal code and competitor.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;
using Level = MelbeVex.Infrastructure.Common.Level;

namespace MelbeVex.Odf.Builder.SubElements
{
    #region Using

    #endregion Using

    public class Medal : IMedal
    {
        /// <summary>
        /// These two must be given in the object initializer; the three properties below start as
        /// null! and must be set before GetMedals.
        /// </summary>
        public required ICompetitorMedal Competitor { get; set; }
        public required IMedalRank       MedalRank  { get; set; }

        public IOdfDateTimeFormatter        OdfDateTimeFormatter      { get; set; } = null!;
        public ICategoryRankCalcFactory     CategoryRankCalcFactory   { get; set; } = null!;
        public IResultSystemCode            ResultSystemCode          { get; set; } = null!;

        /// <summary>
        /// Gets the medal.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public List<medalType> GetMedals(Category category)
        {
            var medalList = new List<medalType>();

            Segment? segment = category.GetLastSegment();
            // The != true test covers both a category with no segment (null) and an unfinished
            // segment; either gives an empty list.
            if (segment?.IsFinished() != true)
            {
                return [];
            }

            ICategoryRankCalc     categoryRankCalc   = CategoryRankCalcFactory.Create(segment);
            // The ranking is computed here and the calculator is handed back right after.
            IEnumerable<CategoryRank> categoryRankList   = categoryRankCalc.CalculateRanking("ODF: Medal");
            CategoryRankCalcFactory.Dispose(categoryRankCalc);

            foreach (CategoryRank categoryRank in categoryRankList)
            {
                // Each entry with rank 1 to 3 gets a medal, so tied ranks give several medals of
                // the same colour; ranks of 0 or below are skipped.
                if (categoryRank.Rank >= 1 && categoryRank.Rank <= 3)
                {
                    var medal = new medalType
                                {
                                    Date = OdfDateTimeFormatter.GetOdfDate(segment.StartTime.GetValueOrDefault()),
                                    Unit = ResultSystemCode.GetFrom(segment),
                                    Code = MedalRank.GetMedalFromRank(categoryRank.Rank)
                                };

                    medalList.Add(medal);

                    Entry entry = categoryRank.Entry;
                    medal.Competitor = Competitor.CreateCompetitorFor(entry.Competitor, category);
                }
            }

            return medalList;
        }
    }
}
