/*
 * Builds the flat row list for the teams print table. Each team entry in the category yields one
 * header row followed by one row per member, and all of these rows carry the same running number
 * in Rank. In a team competition, entries are first sorted by sort order, sequence number, NOC
 * sort code and name; otherwise they keep their stored order. Member rows come from builders that
 * the injected factory creates and disposes, and are then overwritten with event, NOC, rank and
 * participation flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(PrintTable.TEAMS)]
    public class TeamAthletes : IDataAthleteSectionCreator
    {
        private readonly Category _category;

        public ICompetitorDataAthleteFactory Factory { get; set; }

        public TeamAthletes(Category category)
        {
            _category = category;
        }

        public IList<dataAthlete> CreateAthletes()
        {
            var dataAthletes = new List<dataAthlete>();
            
            // The counter only advances after a team has been written, so skipped non-team entries
            // do not use up a number.
            var counter = 1;

               var competitionEvent = _category.ParentEvent;
            foreach (var entry in competitionEvent.IsTeamCompetition
                                      ? _category.Entries.OrderBy(e => e.SortOrder)
                                                      .ThenBy(e =>(e.Competitor as Team)?.SequenceNumber)
                                                      .ThenBy(e => (e.Competitor as Team)?.GetNocSortCode())                              
                                                      .ThenBy(e => (e.Competitor as Team)?.Name).ToList()
                                      : _category.Entries.ToList())
            {
                var team = entry.Competitor as Team;
                if (team == null)
                {
                    continue;
                }

                // SeqNo is left empty when the sequence number is 0.
                var dataAthlete = new dataAthlete
                    {
                        Name = team.GetName(), NOC = team.GetNocCode(), Nation = team.GetNation(),
                        Rank = counter.ToString(), TeamName = team.GetName(), SeqNo = team.SequenceNumber==0? string.Empty :team.SequenceNumber.ToString()
                    };
                dataAthletes.Add(dataAthlete);
                dataAthletes.AddRange(GetTeamMember(competitionEvent, team, counter));
                counter++;
            }

            return dataAthletes;
        }

        private IEnumerable<dataAthlete> GetTeamMember(CompetitionEvent competitionEvent, Team team, int counter)
        {
            var dataAthletes = new List<dataAthlete>();
            var competitors = team.Members.OrderBy(pair => pair.Value.ParticipationType)
                                  .ThenBy(pair => pair.Value.Competitor.GetName()).ToList();

            var competitionSetting = competitionEvent.CompetitionSetting;
            // Filtering applies only to youth competitions from Season.Season2425 onward, compared
            // through the enum's integer values.
            var showOfTeamMemberParticipationType = competitionSetting.IsYouthCompetition() && (int)competitionSetting.Season >= (int)Season.Season2425;
            var anyTeamMemberHasParticipation = competitors.Any(pair => pair.Value.IsInQualification || pair.Value.IsInFinal);
            // Members in neither qualification nor final are dropped only when at least one member
            // takes part; if none does, every member stays listed rather than none.
            if (showOfTeamMemberParticipationType && anyTeamMemberHasParticipation)
            {
                competitors = competitors.Where(pair => pair.Value.IsInQualification || pair.Value.IsInFinal).ToList();
            }

            foreach (var competitor in competitors)
            {
                var competitorDataAthlete = Factory.CreateFor(competitor.Key, _category);
                var dataAthlete = competitorDataAthlete.CreateFor();
                // Each builder goes back to the factory as soon as its row is made, while the row
                // itself stays in the list.
                Factory.Dispose(competitorDataAthlete);

                // Event is the name of the first event category whose type matches the member's
                // participation type, or null when none matches.
                var category = competitionEvent.Categories.FirstOrDefault(x => x.Type == competitor.Value.ParticipationType);
                dataAthlete.Event = category?.Name;
                dataAthlete.NOC = competitor.Key.GetNocCode();
                // Nation is cleared and NOC is taken from the member itself; Rank repeats the
                // team's counter, tying the row to its team header.
                dataAthlete.Nation = string.Empty;
                dataAthlete.Rank = counter.ToString();
                dataAthlete.Qual_Flag = competitor.Value.IsInQualification ? "x" : string.Empty;
                dataAthlete.Final_Flag = competitor.Value.IsInFinal ? "x" : string.Empty;
                dataAthletes.Add(dataAthlete);
            }

            return dataAthletes;
        }
    }
}
