/*
 * Builds medalsType entries from two rankings: the individual ranking of a category's last
 * segment, and the team ranking of a competition's last segment. Both walk the ranking, skip rank
 * 0, stop at the first rank above 3, and turn ranks 1 to 3 into medal codes through MedalRank.
 * Each medal gets a one-element competitor array from the competitor factory.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
    #region Using

    #endregion Using

    public class Medals : IMedals
    {
        /// <summary>
        /// Required in the object initializer; the two calculator factories start as null! and must
        /// be set before use.
        /// </summary>
        public required ICompetitorMedal Competitor { get; set; }
        public required IMedalRank       MedalRank  { get; set; }

        public ICategoryRankCalcFactory   CategoryRankCalcFactory   { get; set; } = null!;
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; } = null!;

        /// <summary>
        /// Get all medals.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public List<medalsType> GetMedals(Category category)
        {
            var medalList = new List<medalsType>();

            // The ranking is taken from the last segment as it stands, and the calculator is
            // handed back once the ranking is returned.
            ICategoryRankCalc categoryRankCalc = CategoryRankCalcFactory.Create(category.GetLastSegment());
            var categoryRankList = categoryRankCalc.CalculateRanking("ODF: Medals");
            CategoryRankCalcFactory.Dispose(categoryRankCalc);

            foreach (CategoryRank categoryRank in categoryRankList)
            {
                // break ends the loop at the first rank above 3, which relies on the ranking
                // coming in ascending rank order; later entries are never read.
                if (categoryRank.Rank > 3)
                {
                    break;
                }

                // Rank 0 produces no medal; ranks 1 to 3 map to gold, silver and bronze.
                if (categoryRank.Rank != 0)
                {
                    var medal = new medalsType
                                {
                                    Code = MedalRank.GetMedalFromRank(categoryRank.Rank)
                                };

                    medalList.Add(medal);
                    Entry entry = categoryRank.Entry;
                    // The schema takes a competitor array; here it always holds exactly one.
                    medal.Competitor = new[] { Competitor.CreateCompetitorFor(entry.Competitor, category) };
                }
            }

            return medalList;
        }

        /// <summary>
        /// Get all medals.
        /// </summary>
        /// <param name="competition">The competition.</param>
        /// <returns></returns>
        public List<medalsType> GetMedals(CompetitionEvent competition)
        {
            var medalList = new List<medalsType>();

            // Team ranks come from the competition's last segment; TotalRank drives the same stop
            // and skip rules as the category version.
            var calc = TeamRankingCalcFactory.Create(competition.GetLastSegmentOfCompetition());
            IEnumerable<TeamRank> teamRankList = calc.Calculate();
            TeamRankingCalcFactory.Dispose(calc);

            foreach (TeamRank teamRank in teamRankList)
            {
                if (teamRank.TotalRank > 3)
                {
                    break;
                }

                if (teamRank.TotalRank != 0)
                {
                    var medal = new medalsType
                                {
                                    Code = MedalRank.GetMedalFromRank(teamRank.TotalRank)
                                };

                    medalList.Add(medal);
                    // The team is paired with the competition's last category, which is null when
                    // the competition has no categories.
                    medal.Competitor = new[] { Competitor.CreateCompetitorFor(teamRank.Team, competition.Categories.LastOrDefault()) };
                }
            }

            return medalList;
        }
    }
}
