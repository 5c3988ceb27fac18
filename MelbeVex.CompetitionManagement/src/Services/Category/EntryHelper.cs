/*
 * Builds the sorted entry lists for the couple, single, synchronized-team and team entry
 * responses. The three category-based responses share one generic path, GetEntries<T>, which loads
 * a category's entries in a session and turns each entry into a DTO through GetEntryDto<T>. The
 * team response instead starts from a competition event and reads only its first category. Each
 * entry is ordered by its stored sort order, then by the NOC sort code, then by name.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate;
using ServiceContracts.Events.Entries;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.CompetitionManagement.Services.Category
{
    public class EntryHelper : IEntryHelper
    {
        public IMapper Mapper { get; set; }
        public IPrintNamesGenerator NamesGenerator { get; set; }
        public ISessionManager SessionManager { get; set; }

        public GetEntriesCoupleResponse GetEntriesCouple(GetEntriesRequest request)
        {
            return new GetEntriesCoupleResponse { Entries = GetEntries<CoupleEntryDto>(request) };
        }

        public GetEntriesSingleResponse GetEntriesSingle(GetEntriesRequest request)
        {
            return new GetEntriesSingleResponse { Entries = GetEntries<PersonEntryDto>(request) };
        }

        public GetEntriesSynchronizedTeamResponse GetEntriesSynchronizedTeam(GetEntriesRequest request)
        {
            return new GetEntriesSynchronizedTeamResponse { Entries = GetEntries<SynchronizedTeamEntryDto>(request) };
        }

        public GetEntriesTeamResponse GetEntriesTeam(GetEntriesTeamRequest request)
        {
            return new GetEntriesTeamResponse { Entries = GetTeamEntries(request) };
        }

        /// <summary>
        /// Returns an empty list for CategoryId 0 without opening a session. The LINQ chain is
        /// deferred, so the mapping and sorting only run inside AddRange, while the session and
        /// transaction are still open.
        /// </summary>
        private IList<T> GetEntries<T>(GetEntriesRequest request) where T : SaveEntryDto
        {
            var dtos = new List<T>();
            if (request.CategoryId == 0)
                return dtos;

            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    // Load returns an NHibernate proxy, so a category id that does not exist only
                    // fails once Entries is read. It does not return null.
                    var entries = session
                        .Load<Infrastructure.DomainModel.Competition.Category>(request.CategoryId).Entries
                        .Select(GetEntryDto<T>)
                        .OrderBy(e => e.SortOrder)
                        .ThenBy(e => e.NocSort)
                        .ThenBy(e => e.SortName);
                    // Entries with equal SortOrder are ordered by NocSort and then SortName. For
                    // example, two entries with SortOrder 1 and NOC sort codes "B" and "A" come
                    // out as "A" first.
                    dtos.AddRange(entries);
                    tx.Commit();
                }
            }

            return dtos;
        }

        /// <summary>
        /// Maps the competitor onto a new T, then fills in the fields that depend on the entry or
        /// its category. These overwrite anything the competitor mapping set for the same
        /// properties.
        /// </summary>
        private T GetEntryDto<T>(Entry entry) where T : SaveEntryDto
        {
            Competitor competitor = entry.Competitor;
            Infrastructure.DomainModel.Competition.Category category = entry.Category;
            var dto = Mapper.Map<T>(competitor);
            dto.Status = Mapper.Map<EntryStatus, EntryStatusDto>(entry.Status);
            dto.DrawGroup = Mapper.Map<DrawGroup, DrawGroupDto>(entry.DrawGroup);
            dto.DrawGroupNumber = entry.DrawGroupNumber;
            dto.DrawSubGroup = Mapper.Map<Part, PartDto>(entry.DrawSubGroup);
            // World rank and points are looked up for this category's level. When the competitor
            // has no Statistic they fall back to 0 and 0M.
            dto.WorldRank = competitor.Statistic?.GetWorldRank(category.Level) ?? 0;
            dto.WorldRankPoints = competitor.Statistic?.GetWorldRankPoints(category.Level) ?? 0M;
            dto.NocCode = competitor.GetNocCode();
            dto.NocSort = competitor.GetNocSortCode();
            dto.DisplayName = NamesGenerator.GetNameLongFrom(competitor);
            dto.ShortenedDisplayName = NamesGenerator.GetNameShortFrom(competitor);
            // SortName is only used as the last sort key in GetEntries. The team list sorts on
            // Name instead.
            dto.SortName = competitor.GetName();
            dto.SortOrder = entry.SortOrder;
            return dto;
        }

        /// <summary>
        /// Returns an empty list when the event is not a team competition or has no category. In
        /// both cases the method leaves without committing the transaction.
        /// </summary>
        private IList<TeamEntryDto> GetTeamEntries(GetEntriesTeamRequest request)
        {
            var dtos = new List<TeamEntryDto>();
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    CompetitionEvent teamCompetition = session.Load<CompetitionEvent>(request.TeamCompetitionId);
                    if (!teamCompetition.IsTeamCompetition)
                        return dtos;
                    // Only the first category of the team competition supplies entries. Any
                    // further categories are ignored.
                    Infrastructure.DomainModel.Competition.Category category = teamCompetition.Categories.FirstOrDefault();
                    if (category == null)
                        return dtos;
                    dtos.AddRange(category.Entries.Select(GetEntryDto<TeamEntryDto>));
                    tx.Commit();
                }
            }

            // Sorting happens after the session has closed. This works because the DTOs were
            // already built inside AddRange.
            return dtos
                .OrderBy(dto => dto.SortOrder)
                .ThenBy(dto => dto.NocSort)
                .ThenBy(dto => dto.Name)
                .ToList();
        }
    }
}
