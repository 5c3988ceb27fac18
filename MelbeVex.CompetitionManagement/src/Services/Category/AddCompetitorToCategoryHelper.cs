/*
 * Creates, updates and removes a category's entries from a list of entry DTOs, with one NHibernate
 * transaction per request. AddCompetitorToCategory and AddTeamToAllCategories first match the
 * category's stored entries against the DTOs in UpdateExistingEntries, then build entries for the
 * leftover DTOs in AddNewEntries. AddPersonToCategory reads each DTO id as a person id instead. It
 * finds or creates that person's Single and replaces the category's whole entry collection with
 * the rebuilt list. Any exception thrown before Commit leaves the transaction uncommitted, and
 * disposing it discards the partial changes.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Exception;
using NHibernate;
using NHibernate.Criterion;
using ServiceContracts;
using ServiceContracts.Events.Entries;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.CompetitionManagement.Services.Category;

public class AddCompetitorToCategoryHelper : IAddCompetitorToCategoryHelper
{
    public IMapper Mapper { get; set; }

    public ISessionManager SessionManager { get; set; }

    /// <summary>
    /// T is the competitor type loaded by id for each DTO that has no entry yet. DTOs that match a
    /// stored entry are updated in place. Stored entries with no matching DTO are deleted.
    /// </summary>
    public ServiceContracts.Response AddCompetitorToCategory<T>(SaveEntriesRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.CategoryId);

                // IsSingleCategory counts every one-skater category (men, ladies, US singles, solo
                // ice dance), so those are refused here.
                if (IsSingleCategory(category))
                {
                    throw new ArgumentException();
                }
                // Order matters: UpdateExistingEntries removes the matched DTOs, so AddNewEntries
                // only creates entries for competitors not yet in the category.
                var notNewEntries = UpdateExistingEntries(request.Entries, category, session);
                AddNewEntries<T>(notNewEntries, category, session);
                tx.Commit();
            }
        }

        return new ServiceContracts.Response();
    }

    public ServiceContracts.Response AddPersonToCategory(SaveEntriesRequest request)
    {
        using (var session = SessionManager.GetSession())
        using (var tx = session.BeginTransaction())
        {
            // Get returns null for an unknown category id, while Load would hand back a proxy.
            var category = session.Get<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.CategoryId);

            var entries = GetUpdatedEntries(request.Entries, category, session);

            // UpdateEntries clears category.Entries before adding the rebuilt list, so a stored
            // entry whose person is absent from the request drops out of the collection. Save then
            // persists the category with that collection.
            UpdateEntries(entries, category);

            session.Save(category);

            tx.Commit();
        }


        return new ServiceContracts.Response();
    }

    /// <summary>
    /// The same DTO list is applied to every category of the competition, so each category ends up
    /// with the same set of teams. A competition not flagged as a team competition is refused
    /// before anything changes.
    /// </summary>
    public ServiceContracts.Response AddTeamToAllCategories(SaveEntriesTeamRequest request)
    {
        using (var session = SessionManager.GetSession())
        using (var tx = session.BeginTransaction())
        {
            var competition = session.Load<CompetitionEvent>(request.TeamCompetitionId);
            if (!competition.IsTeamCompetition)
            {
                throw new ArgumentException();
            }

            foreach (var category in competition.Categories)
            {
                IEnumerable<SaveEntryDto> notNewEntries = UpdateExistingEntries(request.Entries, category, session);
                AddNewEntries<Team>(notNewEntries, category, session);
            }
            tx.Commit();
        }

        return new ServiceContracts.Response();
    }

    private void AddNewEntries<T>(IEnumerable<SaveEntryDto> newEntries, MelbeVex.Infrastructure.DomainModel.Competition.Category category, ISession session)
    {
        foreach (var entryDto in newEntries)
        {
            // Load does not query at once and returns a proxy for Entry.Id. The as-cast gives null
            // if T is not a Competitor type.
            var competitor = session.Load<T>(entryDto.Entry.Id) as Competitor;

            var newEntry = new Entry(competitor, category)
            {
                Status = GetEntryStatusNonTeam(entryDto.Status, competitor),
                DrawGroup = Mapper.Map<DrawGroup>(entryDto.DrawGroup)
            };
            session.Save(newEntry);
        }
    }

    /// <summary>
    /// Blocks only the combination of existing results and a withdrawn status. An entry with two
    /// results set to EntryWithdrawn is refused. An entry with no results may be withdrawn, and one
    /// with results may take any other status.
    /// </summary>
    private static bool CannotChangeEntry(Entry entry)
    {
        return entry.Results.Count > 0 && entry.Status == EntryStatus.EntryWithdrawn;
    }

    /// <summary>
    /// Returns only when the category is one of the four single types and the gender fits; every
    /// other case throws. Example: a female person, a Men category and AllowMixedGender null give
    /// false on every clause. The exception is then thrown with the gender, type and id in Data.
    /// </summary>
    private static void CheckCorrectGender(Person person, MelbeVex.Infrastructure.DomainModel.Competition.Category category)
    {
        // Mixed-gender categories accept anyone, and solo ice dance categories accept any gender.
        bool genderOk = category.AllowMixedGender.GetValueOrDefault()
                        || (person.Gender == Gender.Male && category.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.Men)
                        || (person.Gender == Gender.Female && category.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.Ladies)
                        || category.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.SoloIceDance;

        if (IsSingleCategory(category) && genderOk)
        {
            return;
        }

        throw new AddPersonToCoupleCategoryException("Gender of Category and Gender of saved Person do not fit.")
        {
            Data =
                            {
                                { "GenderPerson" , person.Gender.ToString() },
                                { "CategoryType" , category.Type.ToString() },
                                { "CategoryID" , category.Id }
                            }
        };
    }

    private static Entry CreateEntry(Competitor single, MelbeVex.Infrastructure.DomainModel.Competition.Category category)
    {
        return new Entry(single, category);
    }

    /// <summary>
    /// Saves the new Single at once, so it belongs to the session before the entry that refers to
    /// it is built.
    /// </summary>
    private static Single CreateSingle(Person person, ISession session)
    {
        var single = new Single();
        single.Person = person;
        session.Save(single);

        return single;
    }

    /// <summary>
    /// Matches on the competitor id against the Single's id. Returns null when that Single has no
    /// entry in this category.
    /// </summary>
    private static Entry GetEntry(Single single, MelbeVex.Infrastructure.DomainModel.Competition.Category category)
    {
        return category.Entries.FirstOrDefault(entry => entry.Competitor.Id == single.Id);
    }

    private EntryStatus GetEntryStatusNonTeam(EntryStatusDto entryStatusDto, Competitor competitor)
    {
        // The entry statuses hold no team-only status (such as a deputy or replacement), so every
        // status is stored as sent.
        return Mapper.Map<EntryStatus>(entryStatusDto);
    }

    /// <summary>
    /// Queues two future queries per DTO, one for the person's Single and one for the Person
    /// itself. It fills the caller's people dictionary alongside the returned one. NHibernate sends
    /// the queued futures together when the first Value is read. Both dictionaries use Add, so two
    /// DTOs with the same id throw ArgumentException.
    /// </summary>
    private static IDictionary<int, IFutureValue<Single>> GetFutureValuesForPeople(IEnumerable<SaveEntryDto> request, IDictionary<int, IFutureValue<MelbeVex.Infrastructure.DomainModel.Athletes.Person>> people, ISession session)
    {
        var singles = new Dictionary<int, IFutureValue<Single>>();

        foreach (var entryDto in request)
        {
            var singleFuture =
                session.QueryOver<MelbeVex.Infrastructure.DomainModel.Athletes.Single>()
                    .Where(single1 => single1.Person.Id == entryDto.Entry.Id)
                    .FutureValue<MelbeVex.Infrastructure.DomainModel.Athletes.Single>();
            singles.Add(entryDto.Entry.Id, singleFuture);

            var personFuture =
                session.QueryOver<MelbeVex.Infrastructure.DomainModel.Athletes.Person>()
                    .Where(person => person.Id == entryDto.Entry.Id)
                    .FutureValue<Person>();
            people.Add(entryDto.Entry.Id, personFuture);
        }

        return singles;
    }

    private IEnumerable<Entry> GetUpdatedEntries(IList<SaveEntryDto> allEntries, MelbeVex.Infrastructure.DomainModel.Competition.Category category, ISession session)
    {
        var people = new Dictionary<int, IFutureValue<Person>>();
        // Both dictionaries are keyed by each DTO's Entry.Id, so the lookups below find a future
        // for every DTO.
        var futures = GetFutureValuesForPeople(allEntries, people, session);

        var entries = new List<Entry>();
        foreach (var entry in allEntries)
        {
            var future = futures[entry.Entry.Id];
            Entry entryObj;
            // No Single exists yet for this person. Only this branch checks gender before a Single
            // is created and saved.
            if (future.Value == null)
            {
                var personFuture = people[entry.Entry.Id];
                CheckCorrectGender(personFuture.Value, category);
                var single = CreateSingle(personFuture.Value, session);

                entryObj = CreateEntry(single, category);
                entryObj.Status = GetEntryStatusNonTeam(entry.Status, single);
                entryObj.DrawGroup = Mapper.Map<DrawGroupDto, DrawGroup>(entry.DrawGroup);
                entryObj.DrawGroupNumber = entry.DrawGroupNumber;
                entryObj.DrawSubGroup = Mapper.Map<PartDto?, Part>(entry.DrawSubGroup);
                entryObj.SortOrder = entry.SortOrder;
                entries.Add(entryObj);
            }
            else
            {
                // An existing Single's entry in this category is reused, so UpdateEntries still
                // sees its results. Otherwise a fresh entry is built.
                entryObj = GetEntry(future.Value, category) ?? CreateEntry(future.Value, category);
                entryObj.Status = GetEntryStatusNonTeam(entry.Status, future.Value);
                entryObj.DrawGroup = Mapper.Map<DrawGroupDto, DrawGroup>(entry.DrawGroup);
                entryObj.DrawGroupNumber = entry.DrawGroupNumber;
                entryObj.DrawSubGroup = Mapper.Map<PartDto?, Part>(entry.DrawSubGroup);
                entryObj.SortOrder = entry.SortOrder;
                entries.Add(entryObj);
            }
        }

        return entries;
    }

    private static bool IsSingleCategory(MelbeVex.Infrastructure.DomainModel.Competition.Category cat)
    {
        return cat.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.Ladies
               || cat.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.Men
               || cat.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.UsSingles
               || cat.Type == MelbeVex.Infrastructure.DomainModel.Competition.Category.Types.SoloIceDance;
    }

    /// <summary>
    /// Clearing first and re-adding leaves the collection holding exactly the passed entries. The
    /// withdrawn check uses each entry's status as already set from its DTO.
    /// </summary>
    private static void UpdateEntries(IEnumerable<Entry> entries, MelbeVex.Infrastructure.DomainModel.Competition.Category category)
    {
        category.Entries.Clear();
        foreach (var entry in entries)
        {
            if (CannotChangeEntry(entry))
            {
                throw new EntryWithdrawnCanNotBeSetException();
            }

            category.Entries.Add(entry);
        }
    }

    /// <summary>
    /// Works on a copy of the DTO list, so removing matched DTOs leaves the caller's list
    /// untouched. Each stored entry of the category is matched by competitor id. A match is updated
    /// and its DTO removed, while a stored entry with no DTO is deleted. The returned DTOs are
    /// those with no stored entry. If two DTOs share an id, one of them stays in the list and is
    /// returned as new.
    /// </summary>
    private IEnumerable<SaveEntryDto> UpdateExistingEntries(IEnumerable<SaveEntryDto> allEntries, MelbeVex.Infrastructure.DomainModel.Competition.Category category, ISession session)
    {
        var notNewEntries = new List<SaveEntryDto>(allEntries);
        foreach (var entry in session.QueryOver<Entry>().Where(entry => entry.Category == category).List())
        {
            var dto = notNewEntries.FirstOrDefault(dto => dto.Entry.Id == entry.Competitor.Id);
            if (dto != null)
            {
                entry.Status = GetEntryStatusNonTeam(dto.Status, entry.Competitor);
                entry.DrawGroup = Mapper.Map<DrawGroup>(dto.DrawGroup);
                entry.DrawGroupNumber = dto.DrawGroupNumber;
                entry.DrawSubGroup = Mapper.Map<PartDto?, Part>(dto.DrawSubGroup);
                entry.SortOrder = dto.SortOrder;
                // Checked after the DTO values are applied, so it judges the requested status, not
                // the stored one.
                if (CannotChangeEntry(entry))
                {
                    throw new EntryWithdrawnCanNotBeSetException();
                }

                session.Update(entry);
                notNewEntries.Remove(dto);
            }
            else
            {
                // An entry that already has results can't be dropped, so leaving such a competitor
                // out of the request fails the whole save.
                if (entry.Results.Count > 0)
                {
                    throw new EntryCanNotBeDeletedException();
                }

                session.Delete(entry);
            }
        }

        return notNewEntries;
    }
}
