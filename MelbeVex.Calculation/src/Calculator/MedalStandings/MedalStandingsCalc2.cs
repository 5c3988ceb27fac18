/*
 * Builds a nation medal table from a competition setting. Individual categories count only when
 * their last segment is finished, and team competitions only when their last competition segment
 * is finished. Ranks 1 to 3 become gold, silver and bronze on one row per NOC code. Rows are
 * created on first medal and shared across categories and team events. Medals of any competitor or
 * team whose NOC contains "AIN" are left out and only raise AinMedals. The table is then ranked
 * twice: by total medal count, and by gold, silver and bronze in order.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator.MedalStandings
{
    public class MedalStandingsCalc : IMedalStandingsCalc
    {
        private const string AIN_NOC = "AIN";

        /// <summary>
        /// Reset to false at the start of each CalculateMedalStandings call. It becomes true as
        /// soon as one medal rank goes to an AIN competitor or team, so it reports whether such
        /// medals were left out of the table.
        /// </summary>
        public bool AinMedals { get; set; }

        /// <summary>
        /// Must be set before calculating. Each calculator it creates is handed back to its Dispose
        /// once the ranking has been read.
        /// </summary>
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }

        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        public IEnumerable<OverAllMedals> CalculateMedalStandings(CompetitionSetting competitionSetting)
        {
            var resultList = new List<OverAllMedals>();
            AinMedals = false;
            foreach (var competition in competitionSetting.Competitions)
            {
                // Team competitions are scored as a whole from their last segment, so their
                // categories are never visited one by one.
                if (competition.IsTeamCompetition)
                {
                    CalculateMedalsTeamCompetition(competition, resultList);
                    continue;
                }

                // A category with no last segment gives null here, which GetValueOrDefault turns
                // into false, so it is skipped.
                foreach (var category in competition.Categories)
                {
                    //Use only completed categories
                    if ((category.GetLastSegment()?.IsFinished()).GetValueOrDefault(false))
                    {
                        CalculateMedalsCategory(category, resultList);
                    }
                }
            }

            // Runs on its own sorted copy of the list, so it only writes the by-total fields onto
            // the shared rows and leaves this list's order alone.
            CalculateRankByTotal(resultList);
            // Rows are ordered by gold, then silver, then bronze, then by nation sort code. For
            // example, a nation with 2-0-0 comes before one with 1-5-0.
            resultList = resultList.OrderByDescending(x => x.TotalMedals.Gold)
                                   .ThenByDescending(x => x.TotalMedals.Silver)
                                   .ThenByDescending(x => x.TotalMedals.Bronze)
                                   .ThenBy(x => x.Nation?.SortCode)
                                   .ToList();

            // Must run after the sort above, because each row is only compared with the row just
            // before it.
            CalculateRank(resultList);

            return resultList;
        }

        private void CalculateMedalsCategory(Category category, ICollection<OverAllMedals> resultList)
        {
            var cal = CategoryRankCalcFactory.Create(category.GetLastSegment());
            var categoryRank = cal.CalculateRanking("Medal Standing");
            CategoryRankCalcFactory.Dispose(cal);

            foreach (var item in categoryRank)
            {
                // Tied competitors each get the medal for their rank, so two at rank 3 add two
                // bronzes.
                if (item.Rank >= 1 && item.Rank <= 3)
                {
                    // A null NOC is read as empty, so it never counts as AIN.
                    if ((item.Competitor.GetNocCode() ?? string.Empty).Contains(AIN_NOC))
                    {
                        AinMedals = true;
                    }
                    else
                    {
                        ChangeDataMedalStandings(GetNationRowDataMedalStandings(resultList, item), item);
                    }
                }
            }
        }

        private void CalculateMedalsTeamCompetition(CompetitionEvent competitionEvent, ICollection<OverAllMedals> resultList)
        {
            var segment = competitionEvent.GetLastSegmentOfCompetition();
            if (segment == null || !segment.IsFinished())
            {
                return;
            }

            var cal = TeamRankingCalcFactory.Create(segment);
            // Keeps only total ranks 1, 2 and 3.
            var medalsOfMedalRanks = cal.Calculate().Where(x => x.TotalRank is > 0 and < 4).ToList();
            if (medalsOfMedalRanks.Any(x => x.Team?.Nation != null && x.Team.Nation.NocCode.Contains(AIN_NOC)))
            {
                AinMedals = true;
            }

            // Teams without a nation fall out of both lists, so they neither add medals nor set
            // AinMedals.
            var medalsWithoutAinOfMedalRanks = medalsOfMedalRanks.Where(x => x.Team?.Nation != null && !x.Team.Nation.NocCode.Contains(AIN_NOC)).ToList();
            TeamRankingCalcFactory.Dispose(cal);
            foreach (var medalRank in medalsWithoutAinOfMedalRanks)
            {
                // The match is made by exact NOC code, the same key the individual path uses, so a
                // nation's team and individual medals land on one row.
                var row = resultList.FirstOrDefault(x => string.Equals(x.Nation?.NocCode, medalRank.Team.GetNocCode()));
                if (row == null)
                {
                    row = new OverAllMedals { Nation = new Nation { LongName = medalRank.Team.GetNation(), NocCode = medalRank.Team.GetNocCode(), SortCode = medalRank.Team.GetNocSortCode() + medalRank.Team.GetNocSortCode() } };
                    resultList.Add(row);
                }

                int rank = medalRank.TotalRank;
                switch (rank)
                {
                    case 1:
                        // A team medal is counted in the mixed, team and total tallies alike.
                        row.MixedMedals.Gold++;
                        row.TeamMedals.Gold++;
                        row.TotalMedals.Gold++;
                        break;
                    case 2:
                        row.MixedMedals.Silver++;
                        row.TeamMedals.Silver++;
                        row.TotalMedals.Silver++;
                        break;
                    case 3:
                        row.MixedMedals.Bronze++;
                        row.TeamMedals.Bronze++;
                        row.TotalMedals.Bronze++;
                        break;
                }
            }
        }

        /// <summary>
        /// Tied rows share the rank of the earlier row, and the next different row takes its
        /// position number. For example, totals 3-1-0, 3-1-0 and 2-0-0 give ranks 1, 1 and 3, with
        /// RankSort 1, 2 and 3.
        /// </summary>
        private static void CalculateRank(IEnumerable<OverAllMedals> resultList)
        {
            int rank = 1;
            int rankSort = 1;
            OverAllMedals lastOverAllMedals = null;
            foreach (OverAllMedals overAllMedals in resultList)
            {
                if (lastOverAllMedals != null)
                {
                    bool sameResult = CheckSameTotalMedals(lastOverAllMedals, overAllMedals);
                    overAllMedals.Rank = sameResult ? lastOverAllMedals.Rank : rank;
                    if (sameResult)
                    {
                        // Both rows of a tie are marked, so the first row of a tied group is
                        // flagged when the second row is reached.
                        lastOverAllMedals.RankEqual = true;
                        overAllMedals.RankEqual = true;
                    }
                }
                else
                {
                    overAllMedals.Rank = rank;
                    overAllMedals.RankEqual = false;
                }

                overAllMedals.RankSort = rankSort;
                rank++;
                rankSort++;
                lastOverAllMedals = overAllMedals;
            }
        }

        private static void CalculateRankByTotal(List<OverAllMedals> resultList)
        {
            // Reassigning the parameter only changes the local reference, so the caller's list
            // keeps its order.
            resultList = resultList.OrderByDescending(x => x.TotalMedals.Total).ToList();

            int rank = 1;
            int rankSort = 1;
            OverAllMedals lastOverAllMedals = null;
            foreach (OverAllMedals overAllMedals in resultList)
            {
                if (lastOverAllMedals != null)
                {
                    // With totals 5, 5 and 2, RankByTotal becomes 1, 1 and 3, and RankSortByTotal
                    // becomes 1, 2 and 3.
                    overAllMedals.RankByTotal = lastOverAllMedals.TotalMedals.Total == overAllMedals.TotalMedals.Total
                        ? lastOverAllMedals.RankByTotal
                        : rank;
                    if (lastOverAllMedals.TotalMedals.Total == overAllMedals.TotalMedals.Total)
                    {
                        overAllMedals.RankByTotalEqual = true;
                        lastOverAllMedals.RankByTotalEqual = true;
                    }
                }
                else
                {
                    overAllMedals.RankByTotal = rank;
                    overAllMedals.RankByTotalEqual = false;
                }

                overAllMedals.RankSortByTotal = rankSort;
                rank++;
                rankSort++;
                lastOverAllMedals = overAllMedals;
            }
        }

        /// <summary>
        /// Adds one medal to the row's per-category tally and to its total. Pairs and ice dance
        /// medals also go into the mixed tally. Ranks outside 1 to 3 change nothing here.
        /// </summary>
        private static void ChangeDataMedalStandings(OverAllMedals dataMedalStandings, CategoryRank item)
        {
            var categoryMedals = GetCategoryMedals(dataMedalStandings, item);
            switch (item.Rank)
            {
                case 1:
                    categoryMedals.Value.Gold++;
                    dataMedalStandings.TotalMedals.Gold++;
                    if (IsMixedCategory(categoryMedals))
                    {
                        dataMedalStandings.MixedMedals.Gold++;
                    }

                    break;
                case 2:
                    categoryMedals.Value.Silver++;
                    dataMedalStandings.TotalMedals.Silver++;
                    if (IsMixedCategory(categoryMedals))
                    {
                        dataMedalStandings.MixedMedals.Silver++;
                    }

                    break;
                case 3:
                    categoryMedals.Value.Bronze++;
                    dataMedalStandings.TotalMedals.Bronze++;
                    if (IsMixedCategory(categoryMedals))
                    {
                        dataMedalStandings.MixedMedals.Bronze++;
                    }

                    break;
            }
        }

        private static bool CheckSameTotalMedals(OverAllMedals lastOverAllMedals, OverAllMedals overAllMedals)
        {
            return lastOverAllMedals.TotalMedals.Gold == overAllMedals.TotalMedals.Gold && lastOverAllMedals.TotalMedals.Silver == overAllMedals.TotalMedals.Silver &&
                   lastOverAllMedals.TotalMedals.Bronze == overAllMedals.TotalMedals.Bronze;
        }

        private static OverAllMedals CreateDataMedalStandings(CategoryRank item)
        {
            string sortCode = (item.Competitor is Couple)
                ? item.Competitor.GetNocSortCode()
                : item.Competitor.GetNocSortCode() + item.Competitor.GetNocSortCode();

            return new OverAllMedals
            {
                Nation = new Nation { LongName = item.Competitor.GetNation(), NocCode = item.Competitor.GetNocCode(), SortCode = sortCode },
            };
        }

        private static KeyValuePair<Category, MedalsDto> GetCategoryMedals(OverAllMedals dataMedalStandings, CategoryRank item)
        {
            // When no entry matches, FirstOrDefault returns a default pair whose key is null. That
            // null key is the "not found" test on the next line.
            var existCategMedals = dataMedalStandings.CategoryMedals.FirstOrDefault(x => Equals(x.Key, item.Category));
            if (existCategMedals.Key != null)
            {
                return existCategMedals;
            }

            existCategMedals = new KeyValuePair<Category, MedalsDto>(item.Category, new MedalsDto());
            // The same MedalsDto object is stored and returned, so increments made through the
            // returned pair show up in the row's dictionary. Adding a key that is already present
            // would throw, which the lookup above prevents.
            dataMedalStandings.CategoryMedals.Add(existCategMedals);

            return existCategMedals;
        }

        private static OverAllMedals GetNationRowDataMedalStandings(ICollection<OverAllMedals> resultList, CategoryRank item)
        {
            string noc = item.Competitor.GetNocCode();
            // Rows are keyed by exact NOC code. A competitor with a null NOC matches a row whose
            // nation has a null NOC.
            var row = resultList.FirstOrDefault(x => string.Equals(x.Nation?.NocCode,noc));

            if (row != null) return row;
            
            row = CreateDataMedalStandings(item);
            resultList.Add(row);

            return row;
        }

        private static bool IsMixedCategory(KeyValuePair<Category, MedalsDto> categoryMedals)
        {
            // Only pairs and ice dance count as mixed categories.
            return categoryMedals.Key.Type == Category.Types.Pairs || categoryMedals.Key.Type == Category.Types.IceDance;
        }
    }

    public class MedalsDto
    {
        public int Bronze { get; set; }
        public int Gold { get; set; }
        public int Silver { get; set; }
        /// <summary>
        /// Computed on every read, so it always matches the three counts.
        /// </summary>
        public int Total => Gold + Silver + Bronze;
    }

    public class OverAllMedals
    {
        /// <summary>
        /// Lookups here rely on Category's own equality, which GetCategoryMedals uses through
        /// Equals.
        /// </summary>
        public IDictionary<Category, MedalsDto> CategoryMedals { get; } = new Dictionary<Category, MedalsDto>();
        public Nation Nation { get; set; }
        public int Rank { get; set; }
        public int RankByTotal { get; set; }
        public bool RankByTotalEqual { get; set; }
        public bool RankEqual { get; set; }
        public int RankSort { get; set; }

        public int RankSortByTotal { get; set; }

        public MedalsDto MixedMedals { get; } = new MedalsDto();

        /// <summary>
        /// Unlike the other tallies this one has a setter, so it can be replaced from outside.
        /// </summary>
        public MedalsDto TeamMedals { get; set; } = new MedalsDto();

        public MedalsDto TotalMedals { get; } = new MedalsDto();
    }
}
