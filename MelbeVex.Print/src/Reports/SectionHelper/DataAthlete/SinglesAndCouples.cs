/*
 * Builds the athlete rows for protocol reports, either for one category or for every category of
 * an event's non-team competition. CreateAthletes picks its path from whichever constructor field
 * is set. An event expands into its non-team categories, a category in a team event goes through
 * CreateTeam and GetTeamMember, and any other category goes through CreateNonTeam. Each row comes
 * from a per-competitor builder obtained from Factory and returned to Factory.Dispose right after
 * use, so Factory must be assigned before CreateAthletes runs. Non-team rows are then sorted and
 * numbered with a running position and a nation or club group counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(
        PrintTable.OfficialProtocolsPairSkating,
        PrintTable.ProtocolsSeniorGrandPrix,
        PrintTable.OfficialProtocolsIndividuals,
        PrintTable.OfficialProtocolsDance,
        PrintTable.OfficialProtocolsSynchro,
        PrintTable.OfficialProtocolsAllEvents
        )]
    public class SinglesAndCouples : IDataAthleteSectionCreator
    {
        /// <summary>
        /// Set by the segment and category constructors and null when the object is built from an
        /// event.
        /// </summary>
        private readonly Category _category;
        /// <summary>
        /// Set only by the event constructor, and whether it is null decides the branch taken in
        /// CreateAthletes.
        /// </summary>
        private readonly CompetitionEvent _competitionEvent;
        private readonly PrintTable _orisCode;
        /// <summary>
        /// Assigned from outside after construction, and every row-building path dereferences it
        /// without a null check.
        /// </summary>
        public ICompetitorDataAthleteFactory Factory { get; set; }

        public SinglesAndCouples(PrintTable orisCode, Segment segment)
        {
            _orisCode = orisCode;
            // Only the segment's parent category is kept; the segment itself is not used
            // afterwards.
            _category = segment.ParentCategory;
        }

        public SinglesAndCouples(PrintTable orisCode, Category category)
        {
            _orisCode = orisCode;
            _category = category;
        }

        public SinglesAndCouples(PrintTable orisCode, CompetitionEvent competitionEvent)
        {
            _orisCode = orisCode;
            _competitionEvent = competitionEvent;
        }

        public IList<dataAthlete> CreateAthletes()
        {
            if (_competitionEvent != null)
            {
                var dataAthletes = new List<dataAthlete>();
                var nonTeamCompetition = _competitionEvent.CompetitionSetting.GetNonTeamCompetition();
                var categories = nonTeamCompetition?.Categories;
                if (categories == null)
                {
                    // An event whose setting yields no non-team competition, or a competition
                    // without categories, gives null rather than an empty list.
                    return null;
                }
                foreach (var cat in categories)
                {
                    dataAthletes.AddRange(CreateNonTeam(cat));
                }
                return dataAthletes;
            }
            
            // Reached only from the segment and category constructors, so _category is set here.
            return _category.ParentEvent.IsTeamCompetition ? CreateTeam() : CreateNonTeam(_category);
        }

        private IList<dataAthlete> CreateNonTeam(Category category)
        {
            var data = new List<KeyValuePair<int, dataAthlete>>();
            // Withdrawn entries get no row at all.
            foreach (var entry in category.Entries.Where(entry => entry.Status != EntryStatus.EntryWithdrawn))
            {
                var csaFactory = Factory.CreateFor(entry.Competitor, category);

                var row = csaFactory.CreateFor();

                // The builder is released as soon as its single row is built.
                Factory.Dispose(csaFactory);
                
                row.Event = category.Name;

                // The entry's SortOrder travels with the row as the key so that it can act as the
                // second sort criterion.
                data.Add(new KeyValuePair<int, dataAthlete>(entry.SortOrder, row));
            }

            var competitionSetting = category.ParentEvent.CompetitionSetting;
            // Club grouping applies only when the club is shown and the nation is not; in every
            // other combination the rows are grouped by NOC.
            var withClub = competitionSetting.PdfShowClub && !competitionSetting.PdfShowNation;
            if (withClub)
            {
                data = data.OrderBy(x => x.Value.Event).ThenBy(x => x.Key).ThenBy(x => x.Value.Club).ThenBy(x => x.Value.Gender).ThenBy(x => x.Value.LastName).ThenBy(x => x.Value.FirstName).ToList();
            }
            else
            {
                data = data.OrderBy(x => x.Value.Event).ThenBy(x => x.Key).ThenBy(x => x.Value.NOC_Sort).ThenBy(x => x.Value.Gender).ThenBy(x => x.Value.LastName).ThenBy(x => x.Value.FirstName).ToList();
            }
            // Rank is the row's position within its event after sorting, not a competition result.
            // NOC_Count is a running group number that rises whenever the NOC or club differs from
            // the row before, so NOCs X, X, Y, X get group numbers 1, 1, 2, 3 and ranks 1 to 4.
            int rank = 1, noc_Count = 1;
            var lastEvent = string.Empty;
            var lastNoc = string.Empty;
            foreach (var pair in data)
            {
                // A new event restarts the position and the group counter and forgets the previous
                // NOC or club.
                if (pair.Value.Event != lastEvent)
                {
                    rank = 1;
                    noc_Count = 0;
                    lastNoc = string.Empty;
                }

                pair.Value.Rank = rank.ToString();

                var currentNoc = withClub ? pair.Value.Club : pair.Value.NOC;
                if (currentNoc != lastNoc)
                {
                    noc_Count++;
                    lastNoc = currentNoc;
                }
                pair.Value.NOC_Count = noc_Count.ToString();

                lastEvent = pair.Value.Event;
                rank++;
            }
            // The keys are dropped, and the list keeps the sorted order.
            return data.Select(pair => pair.Value).ToList();
        }

        private IList<dataAthlete> CreateTeam()
        {
            var dataAthletes = new List<dataAthlete>();

            var teamRank = 1;
            // Teams are taken in NOC sort code order, and that order alone sets teamRank.
            foreach (var entry in _category.Entries.OrderBy(x => x.Competitor.GetNocSortCode()))
            {
                // Entries whose competitor is not a Team are skipped and do not use up a rank.
                var team = entry.Competitor as Team;
                if (team != null)
                {
                    dataAthletes.AddRange(GetTeamMember(entry.Category, team, teamRank));
                    teamRank++;
                }
            }

            return dataAthletes;
        }

        private IEnumerable<dataAthlete> GetTeamMember(Category category, Team team, int counter)
        {
            var dataAthletes = new List<dataAthlete>();
            // Only members whose participation type equals this category's type are listed, in
            // alphabetical order of competitor name.
            foreach (var pair in team.Members.Where(x => x.Value.ParticipationType == _category.Type).OrderBy(pair => pair.Value.Competitor.GetName()))
            {
                var csaFactory = Factory.CreateFor(pair.Key, category);

                var tu = csaFactory.CreateFor();

                Factory.Dispose(csaFactory);

                // Nation fields come from the team rather than the member, and all members of a
                // team share the team's rank, so every row of the second team gets Rank 2.
                tu.Event = pair.Value.ParticipationType.GetDescription();
                tu.NOC = team.GetNocCode();
                tu.NOC_Sort = team.GetNocSortCode();
                tu.Nation = team.GetNation();
                tu.Rank = counter.ToString();
                dataAthletes.Add(tu);
            }
            return dataAthletes;
        }
    }
}
