/*
 * Builds the rows of a medal table for a whole event. Each non-team category and each team
 * competition whose last segment is finished is ranked, ranks 1 to 3 are kept, and each medallist
 * becomes one row per person. CreateDataMedal walks the competitions in setting order and passes a
 * counter by reference, so every row gets a running sequence number. Each row also stores the
 * start time of its deciding segment. While any segment is unfinished the rows are ordered newest
 * segment first; once all are finished they keep the running order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedal
{
    /// <summary>
    /// The factories and the name generator are set through properties after construction and are
    /// dereferenced without checks once a finished segment is reached.
    /// </summary>
    [OrisCode(PrintTable.MedalDataEvent)]
    public class DataMedalByEventSectionCreator : IDataMedalSectionCreator
    {
        /// <summary>
        /// The event whose CompetitionSetting lists the competitions to report; each of those is
        /// itself a CompetitionEvent.
        /// </summary>
        private readonly CompetitionEvent _competition;
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }

        public IPrintNamesGenerator PrintNames { get; set; }

        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }
        
        public DataMedalByEventSectionCreator(CompetitionEvent competitionEvent)
        {
            _competition = competitionEvent;
        }

        public IList<MelbeVex.Print.ReportDocument.dataMed> CreateDataMedal()
        {
            var resultList = new List<DataMedalByEventSort>();
            // Starts true and is ANDed with each competition's result, so one unfinished category
            // or team competition switches the whole table to time ordering.
            var isAllSegmentFinished = true;
            // Shared by reference with both helpers and incremented per added row, so rows are
            // numbered 1, 2, 3 and so on across all competitions.
            var isSegmentOrder = 1;
            foreach (var competition in _competition.CompetitionSetting.Competitions)
            {
                if (!competition.IsTeamCompetition)
                {
                    isAllSegmentFinished &= SetNonTeamCompetitionMedals(competition, resultList, ref isSegmentOrder);
                }
                else
                {
                    isAllSegmentFinished &= SetTeamCompetitionMedals(competition, resultList, ref isSegmentOrder);
                }
            }
           
            // Latest deciding segment first; a segment with no start time was stored as
            // DateTime.MinValue and lands last. The LINQ sort is stable, so rows of one segment
            // keep their order and a medal row stays above its name-only rows.
            var sortedResult = resultList.OrderByDescending((sort) => sort.StartTimeMedalSegment);
            if (isAllSegmentFinished)
            {
                // With everything finished, the sequence number restores the order in which
                // competitions and categories were walked.
                sortedResult = resultList.OrderBy((sort) => sort.IsuOrder);        
            }  
            return sortedResult.Select((sort) => sort.MedalData).ToList();
        }

        /// <summary>
        /// Categories with no last segment are skipped without affecting the result; categories
        /// with an unfinished last segment are skipped and make the result false.
        /// </summary>
        private bool SetNonTeamCompetitionMedals(CompetitionEvent competition, ICollection<DataMedalByEventSort> resultList, ref int order)
        {
            var categories = competition.Categories;
            var isAllSegmentFinished = true;
            foreach (var category in categories)
            {
                var lastSegment = category.GetLastSegment();

                if (lastSegment == null)
                {
                    continue;
                }

                if (!lastSegment.IsFinished())
                {
                    isAllSegmentFinished = false;
                    continue;
                }
                
                // The calculator is handed back to its factory once the ranking is computed.
                var calc = CategoryRankCalcFactory.Create(category.GetLastSegment());
                var overallRanking = calc.CalculateRanking("Print: Medals");
                CategoryRankCalcFactory.Dispose(calc);
                
                // Because lastEvent starts empty, the first medallist row of the category carries
                // the category name and date, unless that name is itself empty.
                var lastEvent = string.Empty;
                foreach (var information in this.GetNonTeamInformation(overallRanking, lastEvent))
                {
                    // Each row takes the next sequence number and the start of the category's last
                    // segment as its time key.
                    var sort = new DataMedalByEventSort
                    {
                        StartTimeMedalSegment = lastSegment.StartTime ?? DateTime.MinValue,
                        MedalData = information,
                        IsuOrder = order++
                    };
                    resultList.Add(sort);
                }
            }

            return isAllSegmentFinished;
        }

        /// <summary>
        /// A team competition with no last segment counts as unfinished, just like one whose last
        /// segment is not finished; neither adds rows.
        /// </summary>
        private bool SetTeamCompetitionMedals(CompetitionEvent competition, ICollection<DataMedalByEventSort> resultList, ref int order)
        {
            var teamEvent = competition.GetLastSegmentOfCompetition();
            if (teamEvent == null)
            {
                return false;
            }
          
            if (!teamEvent.IsFinished())
            {
                return false;
            }
          
            var calc = TeamRankingCalcFactory.Create(competition.GetLastSegmentOfCompetition());
            var teamRanking= calc.Calculate();
            TeamRankingCalcFactory.Dispose(calc);
               
            // GetTeamInformation is an iterator, so its rows are produced only as this loop asks
            // for them.
            foreach (var information in this.GetTeamInformation(teamRanking, competition))
            {
                var sort = new DataMedalByEventSort
                {
                    StartTimeMedalSegment = teamEvent.StartTime ?? DateTime.MinValue,
                    MedalData = information,
                    IsuOrder = order++
                };
                resultList.Add(sort);
            }

            return true;
        }
        
        /// <summary>
        /// Returns null when the segment has no start time.
        /// </summary>
        private static string? GetDateFromSegment(Segment value)
        {
            return value.StartTime?.ToPrintDate();
        }
        
        /// <summary>
        /// Only the row flagged first gets the competition name and last-segment date; later teams
        /// leave both empty.
        /// </summary>
        private static MelbeVex.Print.ReportDocument.dataMed GetMedal(TeamRank teamRank, bool first, CompetitionEvent competition)
        {
            return new MelbeVex.Print.ReportDocument.dataMed
            {
                Event = first ? competition.Name : string.Empty,
                Date = first ? GetDateFromSegment(competition.GetLastSegmentOfCompetition()) : string.Empty,
                Rank = teamRank.TotalRank.ToString(),
                Name = teamRank.Team.GetName(),
                NOC = teamRank.Team.GetNocCode(),
                Nation = teamRank.Team.GetNation()
            };
        }

        /// <summary>
        /// Event and Date are filled only when the category name differs from lastEvent, so one
        /// category's name is shown once.
        /// </summary>
        private MelbeVex.Print.ReportDocument.dataMed GetMedal(CategoryRank categoryRank, Person person, string lastEvent)
        {
            var currentTileLine = categoryRank.Category.Name;
            return new MelbeVex.Print.ReportDocument.dataMed
            {
                Event = currentTileLine != lastEvent ? categoryRank.Category.Name : string.Empty,
                Date = currentTileLine != lastEvent ? GetDateFromSegment(categoryRank.Category.GetLastSegment()) : string.Empty,
                Rank = categoryRank.Rank.ToString(),
                Name = this.PrintNames.GetNameLongFrom(person),
                NOC = categoryRank.Competitor.GetNocCode(),
                Nation = categoryRank.Competitor.GetNation()
            };
        }

        /// <summary>
        /// Row for second and later people of one competitor, carrying only the name.
        /// </summary>
        private MelbeVex.Print.ReportDocument.dataMed GetNameOnly(Person person)
        {
            return new MelbeVex.Print.ReportDocument.dataMed
            {
                Name = this.PrintNames.GetNameLongFrom(person)
            };
        }

        /// <summary>
        /// Ties are included, so two rank-3 competitors both give rows. Example: a two-person gold
        /// and a one-person silver give three rows: rank row, name-only row, rank row. lastEvent is
        /// local and updated after each competitor, so only the first medallist's row carries the
        /// category name.
        /// </summary>
        private IEnumerable<MelbeVex.Print.ReportDocument.dataMed> GetNonTeamInformation(IEnumerable<CategoryRank> overallRanking, string lastEvent)
        {
            var information = new List<MelbeVex.Print.ReportDocument.dataMed>();

            foreach (var competitor in
                overallRanking.Where((competitor) => competitor.Rank >= 1 && competitor.Rank <= 3))
            {
                var allPeople = competitor.Entry.Competitor.GetAllPeople();

                information.AddRange(allPeople.Select((t, i) => i == 0 ? this.GetMedal(competitor, t, lastEvent) : GetNameOnly(t)));
                lastEvent = competitor.Category.Name;
            }

            return information;
        }

        private IEnumerable<MelbeVex.Print.ReportDocument.dataMed> GetTeamInformation(IEnumerable<TeamRank> teamRanking, CompetitionEvent competitionEvent)
        {
            // Stays true only for the first medalling team, so the event name and date appear once
            // per competition.
            bool first = true;

            var competitionSetting = competitionEvent.CompetitionSetting;
            foreach (var team in teamRanking.Where((team) => team.TotalRank >= 1 && team.TotalRank <= 3))
            {
                var teamMembers = team.Team.GetParticipatingTeamMembers(competitionEvent);
                var firstElement = true;
                // For youth competitions before Season2122, the team row keeps the team's name,
                // NOC and nation, and every member follows on a row with NOC and nation. Otherwise
                // the first member's name, discipline, NOC and nation overwrite the team row, and
                // later members get rows without NOC and nation.
                var isYog = competitionSetting.IsYouthCompetition() && competitionSetting.Season < Season.Season2122;
                foreach (var teamMember in teamMembers)
                {
                    // Members for whom HasTeamMemberIrm is true get no row. If the first member is
                    // skipped, the next one takes the team row, and a team with every member
                    // skipped yields nothing.
                    if (!teamMember.Key.HasTeamMemberIrm())
                    {
                        if (firstElement)
                        {
                            var medal = GetMedal(team, first, competitionEvent);
                            if (!isYog)
                            {
                                var members = GetTeamMembers(teamMember);
                                medal.Name = members.Name;
                                medal.NOC = members.NOC;
                                medal.Disc = members.Disc;
                                medal.Nation = members.Nation;
                            }
                            yield return medal;

                            if (isYog)
                            {
                                yield return this.GetTeamMembers(teamMember);
                            }
                                
                            firstElement = false;
                        }
                        else
                        {
                            yield return this.GetTeamMembers(teamMember, !isYog);
                        }
                    }
                }

                first = false;
            }
        }
        
        /// <summary>
        /// Discipline comes from the category paired with the member, and is null if there is none.
        /// </summary>
        private MelbeVex.Print.ReportDocument.dataMed GetTeamMembers(KeyValuePair<TeamMember, Category> keyValuePair, bool leaveNocEmpty = false)
        {
            return new MelbeVex.Print.ReportDocument.dataMed
            {
                Name = this.PrintNames.GetNameLongFrom(keyValuePair.Key.Competitor),
                Disc = keyValuePair.Value?.Name,
                NOC = leaveNocEmpty ? null : keyValuePair.Key.GetNocCode(),
                Nation = leaveNocEmpty ? null : keyValuePair.Key.Competitor.GetNation()
            };
        }

    }

    /// <summary>
    /// Pairs a row with the two keys CreateDataMedal can sort by.
    /// </summary>
    internal class DataMedalByEventSort
    {
        public int IsuOrder { get; set; }
        public MelbeVex.Print.ReportDocument.dataMed MedalData { get; set; }

        public DateTime StartTimeMedalSegment { get; set; }
    }
}
