/*
 * Builds medal-table rows for a team event category. Unless the category's last segment exists and
 * is unfinished, or any segment in the parent event is not official, it ranks the teams of that
 * last segment and emits one row for each participating member without an IRM of the teams ranked
 * 1 to 3. Rank and team name appear only on each team's first emitted row. PrintNames and
 * TeamRankingCalcFactory are settable properties that CreateDataMedal uses, so they must be
 * assigned before it is called.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using System.Linq;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedal
{
    [OrisCode(PrintTable.Datamed)]    
    public class DataMedalTeamEventSectionCreator : IDataMedalSectionCreator
    {
        public IPrintNamesGenerator PrintNames { get; set; }
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        private readonly Category _category;
        private readonly CompetitionEvent _competitionEvent;

        public DataMedalTeamEventSectionCreator(Category category)
        {
            _category = category;
            _competitionEvent = _category.ParentEvent;
        }

        #region IDataMedalSectionCreator Members

        public IList<ReportDocument.dataMed> CreateDataMedal()
        {
            var result = new List<ReportDocument.dataMed>();
            var lastSegment = _category.GetLastSegment();
            // An unfinished last segment yields an empty list; a null last segment does not stop
            // the method here.
            if (lastSegment != null && lastSegment.IsFinished() == false)
            {
                return result;
            }

            var teamRanking = TeamRankingCalcFactory.Create(lastSegment).Calculate();

            // This checks the segments of every category in the parent event, not only this
            // category, so one non-official segment anywhere yields an empty list.
            var partialSegments = _competitionEvent.Categories.SelectMany(x => x.Segments).Where(x => x.IsOfficial() == false);
            if (partialSegments.Any())
            {
                return result;
            }

            foreach (var teamRank in teamRanking)
            {
                // Only ranks 1 to 3 produce rows; a rank of 0 or above 3 is skipped.
                if (teamRank.TotalRank >= 1 && teamRank.TotalRank <= 3)
                {
                    bool firstCompetitor = true;
                    foreach (var teamMember in teamRank.Team.GetParticipatingTeamMembers(_competitionEvent).ToList())
                    {
                        if (teamMember.Key.HasTeamMemberIrm() == false)
                        {
                            var dataMed = new ReportDocument.dataMed();
                            // Rank and Team Name only printed once per event team!
                            if (firstCompetitor)
                            {
                                dataMed.Rank = teamRank.TotalRank.ToString();
                                dataMed.TeamName = teamRank.Team.GetName();
                            }
                            // This is reached only after a row is built, so if the first member
                            // has an IRM, the next eligible member carries the rank and team name.
                            firstCompetitor = false;

                            dataMed.Nation = teamMember.Key.Competitor.GetNation();
                            dataMed.NOC = teamMember.Key.GetNocCode();
                            
                            dataMed.Name = PrintNames.GetNameLongFrom(teamMember.Key.Competitor);

                            var teamMemberFromTeam = teamRank.Team.Members[teamMember.Key.Competitor];

													// The event label is the parent-event category whose
													// Type matches the member's ParticipationType; with
													// no match, Event stays null.
													var cp = _competitionEvent.Categories.FirstOrDefault(x => x.Type == teamMemberFromTeam.ParticipationType);
                            dataMed.Event = cp?.Name;

                            result.Add(dataMed);
                        }
                    }

                }
            }
            return result;
        }

        #endregion
    }
}
