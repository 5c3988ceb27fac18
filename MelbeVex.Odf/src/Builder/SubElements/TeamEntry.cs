/*
 * Builds the ODF entry list for one category from its non-canceled entries. In an event that is
 * not a team competition, couples and then synchronized teams are each sorted by NOC, gender and
 * name, and each group is numbered from 1. In a team competition, teams are sorted by world rank
 * and each gets a composition: single athletes for podium and rhythm, couples for technical and
 * freestyle. Before each group is built, season-best ranks for that group are computed with a
 * calculator from the factory and written to the shared OdfCache, and the calculator is returned
 * to the factory at the end. The _memberOrder counter is shared by the two member builders, so a
 * team's member order numbers run across all four segment types.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;
using System.Linq;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class TeamEntry : ITeamEntry
    {
        /// <summary>
        /// Collaborators are assigned through public setters and used without null checks, so each
        /// one the chosen path uses must be set before CreateTeamEntriesFor runs.
        /// </summary>
        public IEventEntry EventEntry { get; set; }

        public IGenderShortNames GenderNames { get; set; }

        public IOdfCache OdfCache { get; set; }

        public IPrintNamesGenerator PrintNamesGenerator { get; set; }

        public ISeasonBestRankingCalcFactory SeasonBestRankingCalcFactory { get; set; }

        public ITeamOfTeamAthleteResult TeamOfTeamAthleteResult { get; set; }

        /// <summary>
        /// Running order number for the members of the team being built. It is reset to 1 per team
        /// and advanced by both GetAthleteEntries and GetTeamEntries, so its value carries over
        /// from one call to the next.
        /// </summary>
        private int _memberOrder;

        /// <summary>
        /// Returns the entries in output order; a category with no matching competitors yields an
        /// empty list.
        /// </summary>
        public IList<EntriesEntry> CreateTeamEntriesFor(Category category)
        {
            List<EntriesEntry> entries = new List<EntriesEntry>();
            CompetitionEvent competitionEvent = category.ParentEvent;
            // Canceled entries are dropped here, so they never reach the output or the status
            // lookups below.
            List<Entry> existingEntries = category.Entries.Where(x => x.Status != EntryStatus.Canceled).ToList();
            if (!competitionEvent.IsTeamCompetition)
            {
                // The type test before the cast keeps nulls out of the list, which the
                // null-forgiving operator asserts.
                List<Couple> entrycouples = existingEntries.Where(entry => entry.Competitor is Couple).Select(entry => entry.Competitor as Couple).ToList()!;
                ISeasonBestRankingCalc seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
                // Ranks are computed over all couples of the category and replace the cache value
                // before any couple entry is built.
                OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(entrycouples);

                // Sorted by NOC sort code, then gender, then name; entryNo becomes SortOrder and
                // is also the position passed to GetEntryInformationNew.
                IEnumerable<Couple> couples = GetSortedList<Couple>(entrycouples);
                int entryNo = 1;

                foreach (Couple couple in couples)
                {
                    Accreditation? accreditation = couple.GetAccreditation(competitionEvent.CompetitionSetting);
                    EntriesEntry newEntry = new EntriesEntry
                    {
                        Code = accreditation?.AccreditationId,
                        SortOrder = entryNo,
                        Type = competitorTypeType.T,
                        Description = new competitorDescriptionType
                        {
                            TeamName = PrintNamesGenerator.GetNameLongFrom(couple)
                        },
                        Bib = null,
                        Organisation = couple.GetNocCode(),
                        Composition = new compositionResultsType
                        {
                            Athlete = TeamOfTeamAthleteResult.GetTeamEntryMember(couple, competitionEvent)
                        },
                        ExtendedEntry = EventEntry.GetEntryInformationNew(couple, category, entryNo)
                    };

                    // IFId is set only for a non-empty federation id and stays absent otherwise.
                    var federationId = couple.GetFederationId();
                    if (!string.IsNullOrEmpty(federationId))
                    {
                        newEntry.Description.IFId = federationId;
                    }

                    // The source entry is found by competitor equality, and the first match wins.
                    // EntryStatus is filled only when that entry carries an IRM and stays null
                    // otherwise.
                    var existingEntry = existingEntries.FirstOrDefault(entry1 => Equals(entry1.Competitor, couple));
                    if (existingEntry is not null)
                    {
                        newEntry.EntryStatus = existingEntry.HasIrm() ? existingEntry.Status.Description() : null;
                    }

                    entries.Add(newEntry);

                    entryNo++;
                }

                // Synchronized teams reuse the same calculator and replace the couples' ranks in
                // the cache. Unlike couples, their entries get no Composition.
                List<SynchronizedTeam> synchronizedTeams = existingEntries.Where(entry => entry.Competitor is SynchronizedTeam).Select(entry => entry.Competitor as SynchronizedTeam).ToList()!;
                OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(synchronizedTeams);
                List<SynchronizedTeam> sortedTeams = GetSortedList<SynchronizedTeam>(synchronizedTeams).ToList();
                // Numbering restarts here, so a category holding both couples and synchronized
                // teams yields two entries with SortOrder 1.
                entryNo = 1;
                foreach (SynchronizedTeam synchronizedTeam in sortedTeams)
                {
                    Accreditation? accreditation = synchronizedTeam.GetAccreditation(competitionEvent.CompetitionSetting);
                    EntriesEntry newEntry = new EntriesEntry
                    {
                        Code = accreditation?.AccreditationId,
                        SortOrder = entryNo,
                        Type = competitorTypeType.T,
                        Description = new competitorDescriptionType
                        {
                            TeamName = PrintNamesGenerator.GetNameLongFrom(synchronizedTeam)
                        },
                        Organisation = synchronizedTeam.GetNocCode(),
                        ExtendedEntry = EventEntry.GetEntryInformationNew(synchronizedTeam, category, entryNo),
                        Bib = null,
                    };

                    var federationId = synchronizedTeam.GetFederationId();
                    if (!string.IsNullOrEmpty(federationId))
                    {
                        newEntry.Description.IFId = federationId;
                    }

                    var existingEntry = existingEntries.FirstOrDefault(entry1 => Equals(entry1.Competitor, synchronizedTeam));
                    if (existingEntry is not null)
                    {
                        newEntry.EntryStatus = existingEntry.HasIrm() ? existingEntry.Status.Description() : null;
                    }

                    entries.Add(newEntry);
                    entryNo++;
                }

                // The calculator is handed back to the factory only after both loops have
                // finished.
                SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);
            }
            else
            {
                List<Team> entryteams = existingEntries.Where(entry => entry.Competitor is Team).Select(entry => entry.Competitor as Team).ToList()!;
                ISeasonBestRankingCalc seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
                // Teams are sorted by world rank for the category level, then by NOC sort code and
                // name. The cast back to Team yields no nulls because the input holds only teams.
                List<Team> teams = GetSortedList(entryteams, category.Level).Select(competitor => competitor as Team).ToList()!;
                // Each segment pool spans every team of the category, so ranks computed from it
                // compare members across teams, not just within one team. Podium draws from the
                // sorted list and the other three from entryteams; both hold the same teams in
                // different orders.
                List<Competitor> podiumCompetitors = teams.SelectMany(team1 => team1?.GetParticipatingTeamMembers(competitionEvent, Category.Types.Podium)!).Select(member => member.Competitor).ToList();
                List<Competitor> rhythmCompetitors = entryteams.SelectMany(team1 => team1?.GetParticipatingTeamMembers(competitionEvent, Category.Types.Rhythm)!).Select(member => member.Competitor).ToList();
                List<Competitor> technicalCompetitors = entryteams.SelectMany(team1 => team1?.GetParticipatingTeamMembers(competitionEvent, Category.Types.Technical)!).Select(member => member.Competitor).ToList();
                List<Competitor> freestyleCompetitors = entryteams.SelectMany(team1 => team1?.GetParticipatingTeamMembers(competitionEvent, Category.Types.Freestyle)!).Select(member => member.Competitor).ToList();

                int entryNo = 1;
                foreach (Team team in teams)
                {
                    Accreditation? accreditation = team.GetAccreditation(competitionEvent.CompetitionSetting);
                    EntriesEntry newEntry = new EntriesEntry
                    {
                        Code = accreditation?.AccreditationId,
                        SortOrder = entryNo,
                        Type = competitorTypeType.T,
                        Description = new competitorDescriptionType
                        {
                            TeamName = PrintNamesGenerator.GetNameLongFrom(team)
                        },
                        Organisation = team.GetNocCode(),
                        Bib = null
                    };

                    var federationId = team.GetFederationId();
                    if (!string.IsNullOrEmpty(federationId))
                    {
                        newEntry.Description.IFId = federationId;
                    }

                    var existingEntry = existingEntries.FirstOrDefault(entry1 => Equals(entry1.Competitor, team));
                    if (existingEntry is not null)
                    {
                        newEntry.EntryStatus = existingEntry.HasIrm() ? existingEntry.Status.Description() : null;
                    }

                    // Restarting the counter gives each team's members orders from 1. For example,
                    // 2 podium singles and 1 rhythm single take 1 to 3, and the first technical
                    // couple takes 4.
                    _memberOrder = 1;

                    List<athleteResultsType> athleteResults = new List<athleteResultsType>();

                    // Each segment recomputes ranks from its pool and writes them to the cache
                    // just before its members are built, so the cache holds that type's ranks
                    // while they are built. The same four pools are recalculated again for every
                    // team.
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(podiumCompetitors);
                    IList<athleteResultsType> podiumAthleteResults = GetAthleteEntries(category, team, team.GetTeamMembers(Category.Types.Podium));
                    athleteResults.AddRange(podiumAthleteResults);

                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(rhythmCompetitors);
                    podiumAthleteResults = GetAthleteEntries(category, team, team.GetTeamMembers(Category.Types.Rhythm));
                    athleteResults.AddRange(podiumAthleteResults);

                    // Technical and freestyle members are couples and go into the composition's
                    // Team array, while singles go into the Athlete array.
                    List<teamofteamscompositionType> teamOfTeamsCompositions = new List<teamofteamscompositionType>();
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(technicalCompetitors);
                    IList<teamofteamscompositionType> technicalTeamResults = GetTeamEntries(category, team, team.GetTeamMembers(Category.Types.Technical));
                    teamOfTeamsCompositions.AddRange(technicalTeamResults);

                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(freestyleCompetitors);
                    technicalTeamResults = GetTeamEntries(category, team, team.GetTeamMembers(Category.Types.Freestyle));
                    teamOfTeamsCompositions.AddRange(technicalTeamResults);

                    newEntry.Composition = new compositionResultsType
                    {
                        Athlete = athleteResults.ToArray(),
                        Team = teamOfTeamsCompositions.ToArray()
                    };

                    entries.Add(newEntry);
                    entryNo++;
                }

                SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);
            }

            return entries;
        }

        /// <summary>
        /// Builds athlete records for the Single members of one segment in world-rank order and
        /// skips members of any other competitor kind. Order continues the shared _memberOrder
        /// counter, while participantNo restarts at 1 on each call.
        /// </summary>
        private IList<athleteResultsType> GetAthleteEntries(Category category, Team team, IEnumerable<TeamMember> teamMembers)
        {
            List<athleteResultsType> entries = new();
            CompetitionEvent competitionEvent = category.ParentEvent;
            IEnumerable<TeamMember> sortedTeammembers = GetSortedList(teamMembers, category.Level).Where(member => member.Competitor is Single);
            int participantNo = 1;

            foreach (TeamMember teamMember in sortedTeammembers)
            {
                Single sportsperson = (Single)teamMember.Competitor;
                // Order takes the counter's value before the increment and converts it with
                // ToOdfSortOrder, whereas the couple builder writes the raw int. Substitute and
                // EntryStatus are null, not a negative value, when they do not apply.
                athleteResultsType newEntry = new athleteResultsType
                {
                    Code = sportsperson.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                    Order = _memberOrder++.ToOdfSortOrder(),
                    Description = new athleteDescriptionType
                    {
                        GivenName = sportsperson.Person.FirstName,
                        FamilyName = sportsperson.Person.LastName,
                        Gender = GenderNames.GetPersonGender(sportsperson.Person.Gender),
                        Organisation = sportsperson.GetNocCode()
                    },
                    Bib = null,
                    Substitute = IsSubstitute(teamMember) ? "Y" : null,
                    EntryStatus = teamMember.HasTeamMemberIrm() ? teamMember.Status.Description() : null

                };

                // As for team entries, IFId is set only when the federation id is non-empty.
                var federationId = sportsperson.GetFederationId();
                if (!string.IsNullOrEmpty(federationId))
                {
                    newEntry.Description.IFId = federationId;
                }

                // Finds the member record keyed by this person. With no match, FirstOrDefault
                // returns a default pair whose Value is the default.
                TeamMember? existingMember = team.Members.FirstOrDefault(pair => Equals(pair.Key, sportsperson)).Value;
                // Extended information is built against the category that matches the member's own
                // participation type, not the category being exported. If no category matches,
                // ExtendedEntry stays unset.
                Category? existingCategory = competitionEvent.Categories.FirstOrDefault(category1 => category1.Type == existingMember?
                    .ParticipationType);
                if (existingCategory is not null)
                {
                    var informations = EventEntry.GetEntryInformationNew(sportsperson, existingCategory, participantNo);
                    // Each entry-information item is copied field by field into
                    // EntryExtendedEntry, the element type this record's ExtendedEntry array
                    // holds.
                    newEntry.ExtendedEntry = informations.Select(information => new EntryExtendedEntry
                    {
                        Code = information.Code,
                        Pos = information.Pos,
                        Type = information.Type,
                        Value = information.Value
                    }).ToArray();
                }

                entries.Add(newEntry);

                participantNo++;
            }

            return entries;
        }

        /// <summary>
        /// Sorts by NOC sort code, gender and name, then keeps only competitors of type T. ToList
        /// materializes the result, so the order is fixed once.
        /// </summary>
        private static IEnumerable<T> GetSortedList<T>(IEnumerable<Competitor> competitors)
        {
            return competitors.OrderBy(competitor => competitor.GetNocSortCode())
                .ThenBy(competitor => competitor.Gender)
                .ThenBy(competitor => competitor.GetName())
                .OfType<T>()
                .ToList();
        }

        private static IOrderedEnumerable<Competitor> GetSortedList(IEnumerable<Competitor> competitors, Category.Levels categoryLevel)
        {
            // Competitors with a positive world rank at this level come first, ordered by rank. A
            // missing, zero or negative rank maps to int.MaxValue and falls back to NOC and name.
            // For example, ranks 5, 0 and none put the rank-5 competitor first and order the other
            // two by NOC sort code.
            return competitors.OrderBy(competitor => competitor?.Statistic?.GetWorldRank(categoryLevel) is > 0 ? competitor.Statistic?.GetWorldRank(categoryLevel) : int.MaxValue)
                .ThenBy(competitor => competitor.GetNocSortCode())
                .ThenBy(competitor => competitor.GetName());
        }

        /// <summary>
        /// Same ordering as the Competitor overload, applied through each member's Competitor.
        /// </summary>
        private static IOrderedEnumerable<TeamMember> GetSortedList(IEnumerable<TeamMember> teamMembers, Category.Levels categoryLevel)
        {
            return teamMembers.OrderBy(member => member.Competitor?.Statistic?.GetWorldRank(categoryLevel) is > 0
                    ? member.Competitor.Statistic?.GetWorldRank(categoryLevel) : int.MaxValue)
                              .ThenBy(member => member.Competitor.GetNocSortCode())
                              .ThenBy(member => member.Competitor.GetName());
        }

        /// <summary>
        /// Mirrors GetAthleteEntries for Couple members and produces team-of-teams compositions
        /// whose nested athletes come from TeamOfTeamAthleteResult.
        /// </summary>
        private IList<teamofteamscompositionType> GetTeamEntries(Category category, Team team, IEnumerable<TeamMember> teamMembers)

        {
            List<teamofteamscompositionType> entries = new();
            CompetitionEvent competitionEvent = category.ParentEvent;
            IEnumerable<TeamMember> sortedTeammembers = GetSortedList(teamMembers, category.Level).Where(member => member.Competitor is Couple);
            int participantNo = 1;

            foreach (TeamMember teamMember in sortedTeammembers)
            {
                Couple couple = (Couple)teamMember.Competitor;
                // Order takes the shared counter as a raw int, and OrderSpecified is set so the
                // serializer emits it.
                teamofteamscompositionType newEntry = new teamofteamscompositionType
                {
                    Code = couple.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                    Description = new competitorDescriptionType
                    {
                        TeamName = PrintNamesGenerator.GetNameLongFrom(couple)
                    },
                    Bib = null,
                    Composition = TeamOfTeamAthleteResult.GetTeamOfTeamMember(couple, competitionEvent),
                    Order = _memberOrder++,
                    OrderSpecified = true,
                    Substitute = IsSubstitute(teamMember) ? "Y" : null,
                    EntryStatus = teamMember.HasTeamMemberIrm() ? teamMember.Status.Description() : null
                };

                var federationId = couple.GetFederationId();
                if (!string.IsNullOrEmpty(federationId))
                {
                    newEntry.Description.IFId = federationId;
                }

                // Same lookup as for singles. Extended information follows the category of the
                // couple's own participation type, and it stays unset when no category matches.
                TeamMember? existingMember = team.Members.FirstOrDefault(pair => Equals(pair.Key, couple)).Value;
                Category? existingCategory = competitionEvent.Categories.FirstOrDefault(category1 => category1.Type == existingMember?
                    .ParticipationType);
                if (existingCategory is not null)
                {
                    var informations = EventEntry.GetEntryInformationNew(couple, existingCategory, participantNo);
                    newEntry.ExtendedEntry = informations.Select(information => new EntryExtendedEntry
                    {
                        Code = information.Code,
                        Pos = information.Pos,
                        Type = information.Type,
                        Value = information.Value
                    }).ToArray();
                }

                entries.Add(newEntry);
                // participantNo counts only the couples kept by the filter, starting at 1 on each
                // call.
                participantNo++;
            }

            return entries;
        }

        /// <summary>
        /// Both branches require IsInQualification to be false, so the result equals
        /// !IsInQualification. A member in neither round, or only in the final, is a substitute; a
        /// member in qualification is not, whatever IsInFinal holds.
        /// </summary>
        private static bool IsSubstitute(TeamMember teamMember)
        {
            return (!teamMember.IsInQualification && !teamMember.IsInFinal) ||
                   (!teamMember.IsInQualification && teamMember.IsInFinal);
        }
    }
}
