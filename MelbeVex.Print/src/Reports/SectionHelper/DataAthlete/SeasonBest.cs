/*
 * Produces the rows for the personal top scorer and season best lists of one category. The report
 * code given to the constructor picks the total: the season best report uses SeasonBestTotal, and
 * any other code uses PersonalBestTotal. CreateAthletes first appends entries with a positive
 * total, ranked by that total. It then appends entries whose total is zero or missing, which get
 * no rank from this class. Every row is built through the injected factory and takes the category
 * name as its event.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    /// <summary>
    /// This class is used for List of Personal Top Scorer and Season Best.
    /// It sorts the athletes after their personal best or season best total (it's the relevant on result lists)
    /// If the entry doesn't have any personal best or season best it's transfer them to the end of the list
    /// </summary>
    [OrisCode(PrintTable.Report_List_Personal_Top_Scorer_1, PrintTable.Report_List_Season_Best_49)]
    public class SeasonBest : IDataAthleteSectionCreator
    {
        #region Dependency Injection
        /// <summary>
        /// Must be set by injection before CreateAthletes. Each row creator is handed back to it
        /// through Dispose right after use.
        /// </summary>
        public ICompetitorDataAthleteFactory Factory { get; set; }
        #endregion
        readonly Category _category;
        readonly PrintTable _orisCode;

        public SeasonBest(PrintTable orisCode, Category category)
        {
            _category = category;
            _orisCode = orisCode;
        }

        /// <summary>
        /// Sort the athletes of the category. First by PersonalBestTotal/SeasonBestTotal and Athletename,
        /// then the athletes without it by NOCname and Athletename.
        /// This sorting will be used for the printing.
        /// </summary>
        public IList<ReportDocument.dataAthlete> CreateAthletes()
        {
            var resultList = new List<ReportDocument.dataAthlete>();
            // Calling the ranked method first keeps ranked entries ahead of unranked ones in the
            // shared result list.
            if (_orisCode == PrintTable.Report_List_Season_Best_49)
            {
                GetEntriesWithSeasonBestTotal(resultList);
                GetEntriesWithOutSeasonBestTotal(resultList);
            }
            else
            {
                GetEntriesWithPersonalBestTotal(resultList);
                GetEntriesWithoutPersonalBestTotal(resultList);
            }
            return resultList;
        }
        /// <summary>
        /// Processing all entries without personal best.
        /// </summary>
        /// <param name="resultList">List with data athletes</param>
        private void GetEntriesWithoutPersonalBestTotal(ICollection<ReportDocument.dataAthlete> resultList)
        {
            // A missing statistic counts as a zero total. Since the descending key is zero for all
            // selected entries, the order comes from the NOC sort code and then the name.
            var listWithEntry = _category.Entries.Where(entry => (entry.Competitor.Statistic?.PersonalBestTotal ?? 0) == 0).OrderByDescending(entry => entry.Competitor.Statistic?.PersonalBestTotal ?? 0).ThenBy(entry => entry.Competitor.GetNocSortCode()).ThenBy(entry => entry.Competitor.GetName()).ToList();
            var compEvent = _category.ParentEvent;
            foreach (var entry in listWithEntry)
            {
                // Outside multi-sport competitions, an entry with neither a short nor a free
                // season best is left off the list. In multi-sport competitions every such entry
                // is listed.
                if (!compEvent.CompetitionSetting.IsMultiSportCompetition())
                {
                    if ((entry.Competitor.Statistic?.SeasonBestShort ?? 0) == 0)
                    {
                        if ((entry.Competitor.Statistic?.SeasonBestFree ?? 0) == 0)
                        {
                            continue;
                        }
                    }
                }
                var creator = Factory.CreateFor(entry.Competitor, _category);
                var dataAthlete = creator.CreateFor();
                Factory.Dispose(creator);
                // Unranked rows keep whatever rank the creator filled in, as no rank is assigned
                // here.
                dataAthlete.Event = _category.Name;
                resultList.Add(dataAthlete);
            }
        }
        /// <summary>
        /// Processing all entries without season best.
        /// </summary>
        /// <param name="resultList">List with data athletes</param>
        private void GetEntriesWithOutSeasonBestTotal(ICollection<ReportDocument.dataAthlete> resultList)
        {
            // Same selection as for personal best, applied to the season best total: zero or
            // missing totals, ordered by NOC sort code and then name.
            var listWithEntry = _category.Entries.Where(entry => (entry.Competitor.Statistic?.SeasonBestTotal ?? 0) == 0).OrderByDescending(entry => entry.Competitor.Statistic?.SeasonBestTotal ?? 0).ThenBy(entry => entry.Competitor.GetNocSortCode()).ThenBy(entry => entry.Competitor.GetName()).ToList();
            var compEvent = _category.ParentEvent;
            foreach (var entry in listWithEntry)
            {
                // As with personal best, entries lacking both short and free season bests are
                // dropped unless the competition is multi-sport.
                if (!compEvent.CompetitionSetting.IsMultiSportCompetition())
                {
                    if ((entry.Competitor.Statistic?.SeasonBestShort ?? 0) == 0)
                    {
                        if ((entry.Competitor.Statistic?.SeasonBestFree ?? 0) == 0)
                        {
                            continue;
                        }
                    }
                }
                var creator = Factory.CreateFor(entry.Competitor, _category);
                var dataAthlete = creator.CreateFor();
                Factory.Dispose(creator);
                dataAthlete.Event = _category.Name;
                resultList.Add(dataAthlete);
            }
        }
        /// <summary>
        /// Processing all entries with personal best.
        /// </summary>
        /// <param name="resultList">List with data athletes</param>
        private void GetEntriesWithPersonalBestTotal(ICollection<ReportDocument.dataAthlete> resultList)
        {
            // Only positive totals are ranked, highest first, with the name ordering equal totals
            // for print.
            var listWithEntry = _category.Entries.Where(entry => (entry.Competitor.Statistic?.PersonalBestTotal ?? 0) > 0).OrderByDescending(entry => entry.Competitor.Statistic?.PersonalBestTotal ?? 0).ThenBy(entry => entry.Competitor.GetName()).ToList();
            var rank = 1;
            decimal lastTotalScore = 0;
            // Stays empty until the first row is written, so the first row never copies a rank
            // even though lastTotalScore starts at zero.
            var lastRank = string.Empty;
            foreach (var entry in listWithEntry)
            {
                var creator = Factory.CreateFor(entry.Competitor, _category);
                var dataAthlete = creator.CreateFor();
                Factory.Dispose(creator);
                dataAthlete.Event = _category.Name;
                var currentScore = entry.Competitor.Statistic?.PersonalBestTotal ?? 0;
                // Equal totals share the previous rank while the counter still advances, so totals
                // 250, 250 and 240 print as 1, 1 and 3.
                if (!string.IsNullOrEmpty(lastRank) && lastTotalScore == currentScore)
                {
                    dataAthlete.Rank = lastRank;
                }
                else
                {
                    dataAthlete.Rank = rank.ToString();
                }
                lastTotalScore = currentScore;
                lastRank = dataAthlete.Rank;
                rank++;
                resultList.Add(dataAthlete);
            }
        }
        /// <summary>
        /// Processing all entries with season best.
        /// </summary>
        /// <param name="resultList">List with data athletes</param>
        private void GetEntriesWithSeasonBestTotal(ICollection<ReportDocument.dataAthlete> resultList)
        {
            // Season best ranking mirrors the personal best one: positive totals only, highest
            // first, name as the order within ties.
            var listWithEntry = _category.Entries.Where(entry => (entry.Competitor.Statistic?.SeasonBestTotal ?? 0) > 0).OrderByDescending(entry => entry.Competitor.Statistic?.SeasonBestTotal ?? 0).ThenBy(entry => entry.Competitor.GetName()).ToList();
            var rank = 1;
            decimal lastTotalScore = 0;
            var lastRank = string.Empty;
            foreach (var entry in listWithEntry)
            {
                var creator = Factory.CreateFor(entry.Competitor, _category);
                var dataAthlete = creator.CreateFor();
                Factory.Dispose(creator);
                dataAthlete.Event = _category.Name;
                var currentScore = entry.Competitor.Statistic?.SeasonBestTotal ?? 0;
                // Ties reuse the previous rank while the counter runs on, giving ranks such as 1,
                // 1, 3.
                if (!string.IsNullOrEmpty(lastRank) && lastTotalScore == currentScore)
                {
                    dataAthlete.Rank = lastRank;
                }
                else
                {
                    dataAthlete.Rank = rank.ToString();
                }
                lastTotalScore = currentScore;
                lastRank = dataAthlete.Rank;
                rank++;
                resultList.Add(dataAthlete);
            }
        }
    }
}
