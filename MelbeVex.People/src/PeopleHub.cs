/*
 * Exposes person records over a SignalR hub: reading one or many people, saving, deleting,
 * importing from XML and clearing modification indicators. Each database method takes a session
 * and transaction from SessionManager; reads roll back because nothing is written, and writes
 * commit. Returned DTOs come from Mapper and are then given display names from NamesGenerator and
 * a sort name from GetName. Saving publishes PersonChanged through EventAggregator when the person
 * has a current accreditation setting. Deletion is refused while the person still has competition
 * entries, and the response lists where they compete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Persons;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Criterion;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Athletes;

namespace MelbeVex.People;

/// <summary>
///     S: saveperson
///     G: getpeople (with and without a given ID)
///     D: deletepeople
///     R: remove modification flag
/// </summary>
[AuthorizeClients(Clients = "FullAccess")]
public class PeopleHub : Hub, IPersonService
{
    /// <summary>
    /// These properties are read directly by the hub methods, so each one a method uses must be set
    /// before that method is called.
    /// </summary>
    public IEventAggregator EventAggregator { get; set; }
    public IMapper Mapper { get; set; }
    public IPrintNamesGenerator NamesGenerator { get; set; }
    public ISessionManager SessionManager { get; set; }
    public ISingleImporter SingleImporter { get; set; }

    /// <summary>
    /// Deletes a person only if no entry refers to them. Otherwise it rolls back and returns
    /// "Event/Category" labels for each entry found. An empty Participations list therefore means
    /// the delete happened.
    /// </summary>
    public DeletePersonResponse DeletePerson(DeletePersonRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var athlete = session.Load<Person>(request.Id.Id);
                var participations = new List<string>();

                // Gathers every entry in any competition of any setting the person is accredited
                // in, where the competitor or one of its people is this person.
                var entries =
                    (from setting in athlete.Accreditations.Keys
                        from c in setting.Competitions
                        from category in c.Categories
                        from entry in category.Entries
                        where entry.Competitor.GetAllPeople().Any(x => x.Id == athlete.Id)
                        select entry).ToList();

                // Holds the Id of the last team handled, so consecutive entries of one team are
                // expanded once. For teams 7, 7, 9 in order, team 7 and team 9 are each processed
                // once.
                var i = 0;
                foreach (var entry in entries)
                {
                    if (entry.Category.ParentEvent.IsTeamCompetition)
                    {
                        if (entry.Competitor is Team && ((Team)entry.Competitor).Id != i)
                        {
                            i = ((Team)entry.Competitor).Id;
                            foreach (var teamMember in ((Team)entry.Competitor).Members)
                            {
                                // The double negation is true when this member includes the person
                                // being deleted.
                                if (!teamMember.Key.GetAllPeople().All(x => x.Id != athlete.Id))
                                {
                                    // Labels a team participation with the member's own entry
                                    // category rather than the team entry's category. First throws
                                    // if the member has no matching entry.
                                    var teamEntry = teamMember.Value.Competitor.EntriesInCategories.First(x =>
                                        x.Competitor.Id == teamMember.Key.Id);
                                    participations.Add(entry.Category.ParentEvent.Name + "/" + teamEntry.Category.Name);
                                }
                            }
                        }
                    }
                    else
                    {
                        participations.Add(GetAthleteParticipation(entry));
                    }
                }

                // Any participation blocks deletion. Nothing has been changed yet, so the rollback
                // only ends the transaction.
                if (participations.Count > 0)
                {
                    transaction.Rollback();
                    return new DeletePersonResponse
                    {
                        Id = request.Id,
                        Participations = participations
                    };
                }

                session.Delete(athlete);
                try
                {
                    transaction.Commit();
                }
                catch (Exception)
                {
                    // Rolls back and rethrows, so a failed commit reaches the caller instead of
                    // returning a success response.
                    transaction?.Rollback();
                    throw;
                }

                return new DeletePersonResponse
                {
                    Id = request.Id,
                    Participations = participations
                };
            }
        }
    }

    /// <summary>
    /// A filter with a non-zero Id returns just that person. Any other request, including a null
    /// filter, goes to the criteria query.
    /// </summary>
    public GetPeopleResponse GetPeople(GetPeopleRequest request)
    {
        var response = new GetPeopleResponse();

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                if (request.Filter != null && request.Filter.Id != 0)
                {
                    var athlete = session.Load<Person>(request.Filter.Id);
                    var person = Mapper.Map<PersonDto>(athlete);
                    person.DisplayName = NamesGenerator.GetNameLongFrom(athlete);
                    person.DisplayName2 = NamesGenerator.GetNameAdditionalLanguageFrom(athlete);
                    person.SortName = athlete.GetName();
                    response.People = new List<PersonDto> {person};
                }
                else
                {
                    response.People = GetPeopleNotById(request, session);
                }

                // The read changes nothing, so the transaction is rolled back rather than
                // committed.
                transaction.Rollback();
            }
        }

        return response;
    }

    public GetPersonResponse GetPerson(GetPersonRequest request)
    {
        var response = new GetPersonResponse();

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // NHibernate Load can return a proxy, so a missing Id may fail only when the
                // mapper reads the entity.
                var athlete = session.Load<Person>(request.PersonId.Id);
                response.Person = Mapper.Map<PersonDto>(athlete);
                response.Person.DisplayName = NamesGenerator.GetNameLongFrom(athlete);
                response.Person.DisplayName2 = NamesGenerator.GetNameAdditionalLanguageFrom(athlete);
                response.Person.SortName = athlete.GetName();

                transaction.Rollback();
            }
        }

        return response;
    }

    /// <summary>
    /// Hands the XML to SingleImporter without opening a session here, and returns an empty
    /// Response.
    /// </summary>
    public Response ImportFromXml(ImportFromXmlRequest request)
    {
        SingleImporter.Import(request.ImportXml, request.ImportInformation);

        return new Response();
    }

    public Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var competitionEvent = session.Load<CompetitionEvent>(request.CompetitionIdentifier.Id);
                // Only accreditations with a non-empty indicator are touched. The commit then
                // writes the cleared values of these loaded entities.
                foreach (var athlete in competitionEvent.CompetitionSetting.PersonAccreditations.Keys.Where(x =>
                             !string.IsNullOrEmpty(x.ModificationIndicator)))
                {
                    athlete.ModificationIndicator = string.Empty;
                }

                transaction.Commit();
            }
        }

        return new Response();
    }

    /// <summary>
    /// A SavePerson Id of 0 creates a new person. Any other Id loads that person and maps the
    /// request over its fields.
    /// </summary>
    public SavePersonResponse SavePerson(SavePersonRequest savePersonRequest)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                Person person;
                if (savePersonRequest.SavePerson.Id != 0)
                {
                    person = session.Load<Person>(savePersonRequest.SavePerson.Id);
                    person = Mapper.Map(savePersonRequest.SavePerson, person);
                }
                else
                {
                    person = Mapper.Map<Person>(savePersonRequest.SavePerson);
                }

                // A null NocCode keeps the current Nation. A code that Get cannot find sets Nation
                // to null.
                if (savePersonRequest.SavePerson.NocCode is not null)
                {
                    person.Nation = session.Get<Nation>(savePersonRequest.SavePerson.NocCode);
                }

                // Unlike Nation, an empty or null Club always clears the club.
                person.Club = !string.IsNullOrEmpty(savePersonRequest.SavePerson.Club)
                    ? session.Get<Club>(savePersonRequest.SavePerson.Club)
                    : null;
                session.SaveOrUpdate(person);
                // Commit comes before the event is published. If the commit throws, no
                // PersonChanged event goes out.
                transaction.Commit();

                var setting =
                    person.Accreditations.Keys.FirstOrDefault(setting => setting.IsCurrent);
                if (setting is not null)
                {
                    EventAggregator.GetEvent<PersonChanged>().Publish(new PersonInformation
                    {
                        PersonId = person.Id,
                        CurrentCompetitionSettingId = setting.Id
                    });
                }

                var personDto = Mapper.Map<PersonDto>(person);
                // Coaches come from the person's Single competitor. A null Single gives an empty
                // set.
                personDto.Coaches = GetCoaches(person.Single);
                personDto.DisplayName = NamesGenerator.GetNameLongFrom(person);
                personDto.DisplayName2 = NamesGenerator.GetNameAdditionalLanguageFrom(person);
                personDto.SortName = person.GetName();

                return new SavePersonResponse { SavePerson = personDto };
            }
        }
    }

    private static string GetAthleteParticipation(Entry entry)
    {
        return entry.Category.ParentEvent.Name + "/" + entry.Category.Name;
    }

    private ISet<PersonDto> GetCoaches(Competitor competitor)
    {
        // Returns an empty set instead of null, so callers can use Coaches without a null check.
        var set = new HashSet<PersonDto>();
        if (competitor is null)
        {
            return set;
        }

        // Each coach is mapped into a fresh PersonDto. The HashSet drops duplicates only as
        // PersonDto equality defines them.
        var coaches = competitor.Coaches.Select(coach => Mapper.Map<Person, PersonDto>(coach, new PersonDto()));
        foreach (var coach in coaches)
        {
            set.Add(coach);
        }

        return set;
    }

    [Authorize(Roles = "Admin")]
    private List<PersonDto> GetPeopleNotById(GetPeopleRequest request, NHibernate.ISession session)
    {
        var criteria = session.CreateCriteria<Person>();
        // Results are ordered by last name, then first name, so paging through them is stable.
        criteria.AddOrder(Order.Asc(nameof(Person.LastName)));
        criteria.AddOrder(Order.Asc(nameof(Person.FirstName)));

        if (request.Filter is not null)
        {
            var person = Mapper.Map<Person>(request.Filter);
            // Strips the time of day so the example compares against a date only. A missing birth
            // date becomes DateTime.MinValue here.
            person.BirthDate = person.BirthDate.GetValueOrDefault().Date;
            // Query-by-example on the mapped filter skips null and zero properties. EnableLike
            // compares string properties with LIKE, so wildcards in filter values take effect.
            var example = Example.Create(person).ExcludeNone().ExcludeNulls().ExcludeZeroes().EnableLike();
            // Because BirthDate is no longer null after the line above, ExcludeNulls would not
            // skip it. It is excluded explicitly so that an empty filter date matches everyone.
            if (request.Filter.BirthDate.GetValueOrDefault() == default(DateTime))
            {
                example = example.ExcludeProperty(nameof(Person.BirthDate));
            }

            criteria.Add(example);
        }

        // Gender is restricted only for Man or Lady. A null filter or any other value leaves
        // gender unrestricted.
        switch (request.Filter?.Gender)
        {
            case PersonGenderFilter.Man:
                criteria.Add(Restrictions.Eq("Gender", Gender.Male));
                break;
            case PersonGenderFilter.Lady:
                criteria.Add(Restrictions.Eq("Gender", Gender.Female));
                break;
        }

        if (request.Options is not null)
        {
            // A Count below 1 falls back to 10 rows, so Count 0 gives 10 and Count 25 gives 25.
            // With null Options there is no paging at all.
            criteria.SetMaxResults(request.Options.Count < 1 ? 10 : request.Options.Count);
            criteria.SetFirstResult(request.Options.StartIndex);
        }

        return criteria
            .List<Person>()
            .Select(p =>
            {
                // Enriches each result the same way as the single-person paths.
                var person = Mapper.Map<PersonDto>(p);
                person.DisplayName = NamesGenerator.GetNameLongFrom(p);
                person.DisplayName2 = NamesGenerator.GetNameAdditionalLanguageFrom(p);
                person.SortName = p.GetName();
                return person;
            }).ToList();
    }
}
