/*
 * Builds the athlete rows of the team competition results report from the team ranking of one
 * segment. Short segments use qualification ranks and other segments use the full calculation.
 * Each team rank becomes one row through the injected athlete factory, in ranking order, and
 * tie-break stars are numbered across that order. Every creator, and the calculator at the end, is
 * released through its factory.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(PrintTable.Report_Results_Team_Competition_22)]
    public class ResultsTeamCompetition : IDataAthleteSectionCreator
    {
        #region Dependency Injection
        /// <summary>
        /// Both factories are set by property injection and must be assigned before CreateAthletes
        /// runs, since neither is checked for null here.
        /// </summary>
        public ICompetitorDataAthleteFactory DataAthleteFactory { get; set; }
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }
        #endregion
        private readonly Segment _segment;
        public ResultsTeamCompetition(Segment segment)
        {
            _segment = segment;
        }

        public IList<ReportDocument.dataAthlete> CreateAthletes()
        {
            var list = new List<ReportDocument.dataAthlete>();
            var teamRankCalculator = TeamRankingCalcFactory.Create(_segment);
            var teamRanks = _segment.IsShortSegment() ? teamRankCalculator.CalculateQualification() : teamRankCalculator.Calculate();
            // Tie state carried across loop passes: the points of the last tied group and the
            // count of distinct tied point totals seen so far.
            var lastTeamPointsAmount = 0;
            var tieCounter = 0;
            var category = _segment.ParentCategory;
            var competitionEvent = category.ParentEvent;
            foreach (var teamRank in teamRanks)
            {
                var creator = DataAthleteFactory.CreateFor(teamRank.Team, category);
                var dataAthlete = creator.CreateFor();
                var stringRank = teamRank.TotalRank.ToPrintRank();
                // A team with no printable rank that is not active shows its entry status
                // description in the rank cell instead.
                if (string.IsNullOrEmpty(stringRank) && teamRank.EntryStatus != EntryStatus.Active)
                {
                    stringRank = teamRank.EntryStatus.GetDescription();
                }
                dataAthlete.Rank = stringRank;
                // The rank goes to the short column for short segments and for teams that did not
                // reach the final, and to the free column otherwise.
                if (_segment.IsShortSegment() || !teamRank.FinalReached)
                {
                    dataAthlete.RankShort = stringRank;
                }
                else
                {
                    if (teamRank.FinalReached) { dataAthlete.RankFree = stringRank; } else { dataAthlete.RankFree = string.Empty; };
                }

                if (teamRank.TieBreakInformation.TieBreakRulesAreUsed)
                {
                    // Each new point total among tie-break rows adds one star, so tied groups at
                    // 30 and then 25 points print as "*" and "**".
                    if (lastTeamPointsAmount != teamRank.TotalTeamPoints)
                    {
                        tieCounter++;
                        lastTeamPointsAmount = teamRank.TotalTeamPoints;
                    }
                    dataAthlete.TieFlag = string.Empty;
                    dataAthlete.TieFlag = dataAthlete.TieFlag.PadRight(tieCounter, '*');
                }
                DataAthleteFactory.Dispose(creator);
                list.Add(dataAthlete);

                //Only for YOG
                var setting = competitionEvent.CompetitionSetting;
                // For youth competitions before Season2324 the team row also gets the team name,
                // and its member rows follow directly, each repeating the team's rank.
                if (setting.IsYouthCompetition() && setting.Season < Season.Season2324)
                {
                    dataAthlete.TeamName = teamRank.Team.GetName();
                    list.AddRange(GetTeamMember(category, teamRank.Team, stringRank));
                }
            }
            TeamRankingCalcFactory.Dispose(teamRankCalculator);
            return list;
        }

        private IEnumerable<ReportDocument.dataAthlete> GetTeamMember(Category category, Team team, string counter)
        {
            var list = new List<ReportDocument.dataAthlete>();
            // Members are sorted by participation type and then name. Each row gets the type
            // description as its event and an "x" flag for qualification and final participation.
            foreach (var pair in team.Members.OrderBy(pair => pair.Value.ParticipationType).ThenBy(pair => pair.Value.Competitor.GetName()))
            {
                var creator = DataAthleteFactory.CreateFor(pair.Key, category);
                var dataAthlete = creator.CreateFor();
                DataAthleteFactory.Dispose(creator);
                dataAthlete.Event = pair.Value.ParticipationType.GetDescription();
                dataAthlete.Rank = counter;
                dataAthlete.Qual_Flag = pair.Value.IsInQualification ? "x" : string.Empty;
                dataAthlete.Final_Flag = pair.Value.IsInFinal ? "x" : string.Empty;
                list.Add(dataAthlete);
            }
            return list;
        }
    }
}
