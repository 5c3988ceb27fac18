/*
 * Lists withdrawn competitors for the protocol head page. In a team competition it scans the
 * entries of every category in the event, adding withdrawn entries first and then the withdrawn
 * members of each team. Otherwise it uses only the withdrawn entries of its own category. Names
 * come from the injected PrintNames, which must be set before CreateAthletes runs.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Print.ReportDocument;


namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(PrintTable.protocol_head)]
    public class ProtocolHeadPage : IDataAthleteSectionCreator
    {
        private readonly Category _category;

        public IPrintNamesGenerator PrintNames { get; set; }

        public ProtocolHeadPage(Category category)
        {
            _category = category;
        }

        public IList<dataAthlete> CreateAthletes()
        {
            if (_category.ParentEvent.IsTeamCompetition)
            {
                // Distinct drops entries that EntryComparer treats as equal, so a shared entry is
                // scanned once.
                var allEntries = _category.ParentEvent.Categories.SelectMany(x => x.Entries).Distinct(new EntryComparer()).ToList();
                var result = GetWithDrawnEntries(allEntries.Where(x => x.Status == EntryStatus.EntryWithdrawn));
                var withdrawTeamMembers = new List<KeyValuePair<Competitor, Category.Types>>();
                // Every team entry is scanned, not only withdrawn ones, because a member's status
                // is checked separately from the team entry's status.
                foreach (var entry in allEntries)
                {
                    if (entry.Competitor is Team team)
                    {
                        withdrawTeamMembers.AddRange(team.Members.Where(teamMember =>
                                teamMember.Value.Status == EntryStatus.EntryWithdrawn)
                                .Select(teamMember => new KeyValuePair<Competitor, Category.Types>(teamMember.Key, teamMember.Value.ParticipationType)));
                    }
                }
                result.AddRange(GetWithDrawnTeamMembers(withdrawTeamMembers));
                return result;
            }
            var entries = _category.Entries.Where(x => x.Status == EntryStatus.EntryWithdrawn);
            return GetWithDrawnEntries(entries);
        }

        private List<dataAthlete> GetWithDrawnEntries(IEnumerable<Entry> entries)
        {
            var result = new List<dataAthlete>();
            // Keeps one row per competitor even when that competitor has several withdrawn
            // entries, and the first such entry's category supplies the Event.
            var knownCompetitors = new HashSet<Competitor>();
            foreach (var entry in entries)
            {
                if (!knownCompetitors.Contains(entry.Competitor))
                {
                    result.Add(new dataAthlete { Name = PrintNames.GetNameLongFrom(entry.Competitor), NOC = entry.Competitor.GetNocCode(), Event = entry.Category.Name });
                    knownCompetitors.Add(entry.Competitor);
                }
            }
            return result;
        }

        private IEnumerable<dataAthlete> GetWithDrawnTeamMembers(IEnumerable<KeyValuePair<Competitor, Category.Types>> teamMembers)
        {
            // Unlike entries, members are not deduplicated, and Event holds the participation
            // type's enum name instead of a category name.
            return teamMembers
                .Select(pair => new dataAthlete { Name = PrintNames.GetNameLongFrom(pair.Key), NOC = pair.Key.GetNocCode(), Event = pair.Value.ToString() })
                .ToList();
        }
    }
}
