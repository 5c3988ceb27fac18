/*
 * Builds the medal-table lines for a competition setting, one per nation returned by the medal
 * standings calculation. Each line carries the nation's code and long name, its rank and sort rank
 * both as given and by total, "Y" tie flags when ranks are equal, and a set of medal counts. The
 * counts always include a TOT row. A mixed row (X), a men row (M) and a women row (W) are added
 * only when that group has at least one medal. The men and women rows come from the first Men and
 * Ladies categories of the non-team competition.
 */
using MelbeVex.Calculation.Calculator.MedalStandings;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class MedalsTable : IMedalsTable
    {
        /// <summary>
        /// Set after construction; starts as null! and must be assigned before
        /// CreateMedalsTableFor.
        /// </summary>
        public IMedalStandingsCalc MedalStandingsCalc { get; set; } = null!;

        /// <summary>
        /// Create medals lines with it's informations.
        /// </summary>
        /// <param name="competitionSetting"></param>
        /// <returns></returns>
        public IList<medalLineType> CreateMedalsTableFor(CompetitionSetting competitionSetting)
        {
            var medalLines = new List<medalLineType>();

            // ToList runs the standings calculation once; the lines keep the order it returns.
            IEnumerable<OverAllMedals> medalList = MedalStandingsCalc.CalculateMedalStandings(competitionSetting).ToList();

            foreach (OverAllMedals medals in medalList)
            {
                // Rank and SortRank come from the standing as given, and RankTotal and
                // SortRankTotal from the ranking by total medal count.
                var medalLine = new medalLineType
                                {
                                    Organisation = medals.Nation.NocCode,
                                    Rank = medals.Rank.ToString(),
                                    SortRank = medals.RankSort.ToString(),
                                    RankTotal = medals.RankByTotal.ToString(),
                                    SortRankTotal = medals.RankSortByTotal.ToString(),
                                    Description = new medalNumberDescriptionType { OrganisationName = medals.Nation.LongName },
                                    MedalNumber = GetMedalNumbers(medals, competitionSetting).ToArray(),
                                };
                // The tie flags are set only when true and are otherwise left unset rather than
                // set to "N".
                if (medals.RankEqual)
                {
                    medalLine.RankEqual = "Y";
                }

                if (medals.RankByTotalEqual)
                {
                    medalLine.RankTotalEqual = "Y";
                }

                medalLines.Add(medalLine);
            }

            return medalLines;
        }

        /// <summary>
        ///  Get the medal number from competition.
        /// </summary>
        /// <param name="medals"></param>
        /// <param name="competitionSetting"></param>
        /// <returns></returns>
        private static IList<medalNumberType> GetMedalNumbers(OverAllMedals medals, CompetitionSetting competitionSetting)
        {
            var results = new List<medalNumberType>();
            // The TOT row is always written, even for a nation with no medals at all.
            var medalNumberTotal = new medalNumberType
            {
                Type = "TOT",
                Total = medals.TotalMedals.Total.ToOdfMedalRank(),
                Gold = medals.TotalMedals.Gold.ToOdfMedalRank(),
                Silver = medals.TotalMedals.Silver.ToOdfMedalRank(),
                Bronze = medals.TotalMedals.Bronze.ToOdfMedalRank()
            };
            results.Add(medalNumberTotal);

            // The mixed row appears only when the nation has at least one mixed medal.
            if (medals.MixedMedals.Total > 0)
            {
                var medalNumberMixed = new medalNumberType
                {
                    Type = "X",
                    Total = medals.MixedMedals.Total.ToOdfMedalRank(),
                    Gold = medals.MixedMedals.Gold.ToOdfMedalRank(),
                    Silver = medals.MixedMedals.Silver.ToOdfMedalRank(),
                    Bronze = medals.MixedMedals.Bronze.ToOdfMedalRank()
                };
                results.Add(medalNumberMixed);
            }

            // The first Men category of the non-team competition is used; it is null when there is
            // no non-team competition or no such category. ContainsKey guards the indexer, which
            // would throw for a category without an entry.
            Category? category = competitionSetting.GetNonTeamCompetition()?.Categories.FirstOrDefault(x => x.Type == Category.Types.Men);
            if (category != null
                && medals.CategoryMedals.ContainsKey(category)
                && medals.CategoryMedals[category].Total > 0)
            {
                var medalNumberMen = new medalNumberType
                {
                    Type = "M",
                    Total = medals.CategoryMedals[category].Total.ToOdfMedalRank(),
                    Gold = medals.CategoryMedals[category].Gold.ToOdfMedalRank(),
                    Silver = medals.CategoryMedals[category].Silver.ToOdfMedalRank(),
                    Bronze = medals.CategoryMedals[category].Bronze.ToOdfMedalRank()
                };
                results.Add(medalNumberMen);
            }

            // The same variable is reused for the first Ladies category, written as type W under
            // the same guards.
            category = competitionSetting.GetNonTeamCompetition()?.Categories.FirstOrDefault(x => x.Type == Category.Types.Ladies);
            if (category != null
                && medals.CategoryMedals.ContainsKey(category)
                && medals.CategoryMedals[category].Total > 0)
            {
                var medalNumberWomen = new medalNumberType
                {
                    Type = "W",
                    Total = medals.CategoryMedals[category].Total.ToOdfMedalRank(),
                    Gold = medals.CategoryMedals[category].Gold.ToOdfMedalRank(),
                    Silver = medals.CategoryMedals[category].Silver.ToOdfMedalRank(),
                    Bronze = medals.CategoryMedals[category].Bronze.ToOdfMedalRank()
                };
                results.Add(medalNumberWomen);
            }

            return results;
        }
    }
}
