/*
 * Reads and edits the additional names of a competitor, or of the person behind a person's Single,
 * for SignalR clients. GetFactoryComponent resolves the request's type and id into a pair of a
 * names fixer from NamesFixerFactory and the competitor entity. The fixer produces the output
 * names, and the hub removes the names whose content came back empty from the stored
 * AdditionalNames dictionaries. Each fixer is returned to the factory through Dispose once used.
 * Reads roll back, while saves commit.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.People.AdditionalNames;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.People
{
    /// <summary>
    /// Hub for getting and saving additional names.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class AdditionalNamesHub : Hub, IAdditionalNames
    {
        /// <summary>
        /// Both properties must be assigned before use, since the hub methods and
        /// GetFactoryComponent dereference them without a check.
        /// </summary>
        public INamesFixerFactory NamesFixerFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        public GetAdditionalNamesResponse GetNames(GetAdditionalNamesRequest request)
        {
            var response = new GetAdditionalNamesResponse
            {
                Names = new List<GetNameEntry>()
            };
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                var entries = new List<GetNameEntry>();
                // The pair holds the fixer as Key and the competitor as Value; for a person this
                // is the person's Single.
                var container = GetFactoryComponent(request.CompetitorType, request.Identifier, session);

                // Value is null for id 0 or an unknown id; the response then keeps its empty list,
                // and there is no fixer to dispose.
                if (container.Value != null)
                {
                    entries.AddRange(container.Key.GetOutputNames());
                    NamesFixerFactory.Dispose(container.Key);
                    response.Names = entries;
                }
                transaction.Rollback();
            }
            return response;
        }

        public GetAdditionalNamesResponse SaveNames(SaveAdditionalNamesRequest request)
        {
            var response = new GetAdditionalNamesResponse
                               {
                                   Names = new List<GetNameEntry>()
                               };
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                var entries = new List<GetNameEntry>();
                var container = GetFactoryComponent(request.CompetitorType, request.Identifier, session);
                if (container.Value == null)
                {
                    transaction.Rollback();
                    return response;
                }
                // Only names whose Content is null or empty are acted on below, and each one is
                // treated as a deletion of that stored name.
                entries.AddRange(container.Key.GetOutputNames(request.Names));
                // response.Names is the same list object as entries, so the Clear and AddRange
                // after Commit change what the caller receives.
                response.Names = entries;

                // The explicit element type makes foreach cast each GetNameEntry to SaveNameEntry.
                foreach (SaveNameEntry entry in entries)
                {
                    foreach (OutputName name in entry.Names.Where(n => string.IsNullOrEmpty(n.Content)))
                    {
                        // For a Person competitor the names belong to the Person behind the
                        // Single, not to the Single itself.
                        if (request.CompetitorType == CompetitorType.Person)
                        {
                            // For this type GetFactoryComponent pairs the fixer with the person's
                            // Single, so the cast reaches the Person that owns the names.
                            RemoveNameFromPerson(
                                (container.Value as Single)?.Person, 
                                name.OutputType, 
                                entry);
                        }
                        else
                        {
                            RemoveNameFromCompetitor(container.Value, name.OutputType, entry);
                        }
                    }
                }
                // SaveOrUpdate followed by Commit persists the cleared slots and removed keys.
                session.SaveOrUpdate(container.Value);
                transaction.Commit();
                entries.Clear();
                // The names are rebuilt after Commit into the list the response already holds,
                // before the fixer goes back to the factory.
                entries.AddRange(container.Key.GetOutputNames(request.Names));

                NamesFixerFactory.Dispose(container.Key);
            }
            return response;
        }

        /// <summary>
        /// Returns (null, null) for id 0, an unknown person or an unknown competitor, and callers
        /// test only Value. For a person it builds the person fixer from the Person and pairs it
        /// with the person's Single, which is created and saved if missing. Other types pair the
        /// competitor fixer with the Competitor read by id.
        /// </summary>
        private KeyValuePair<INamesFixer, Competitor> GetFactoryComponent(CompetitorType type, int id, ISession session)
        {
            var retVal = new KeyValuePair<INamesFixer, Competitor>(null, null);
            if (id == 0)
            {
                return retVal;
            }

            if (type == CompetitorType.Person)
            {
                var person = session.Get<Person>(id);
                if (person == null)
                {
                    return retVal;
                }
                if (person.Single != null)
                {
                    INamesFixer fixer = this.NamesFixerFactory.GetPersonNamesFixer(person);
                    return new KeyValuePair<INamesFixer, Competitor>(fixer, person.Single);
                }
                var single = new Single(person);
                session.Save(single);
                INamesFixer f = this.NamesFixerFactory.GetPersonNamesFixer(person);
                return new KeyValuePair<INamesFixer, Competitor>(f, person.Single);
            }

            var competitor = session.Get<Competitor>(id);
            if (competitor == null)
            {
                return retVal;
            }
            INamesFixer fixe = this.NamesFixerFactory.GetCompetitorNamesFixer(competitor);
            return new KeyValuePair<INamesFixer, Competitor>(fixe, competitor);
        }

        /// <summary>
        /// Clears the slot matching type in the names stored under the entry's OutputTypeName;
        /// ShortName, MediumName, LongName and TeamName are handled, and any other type clears
        /// nothing. When every name in the entry is empty the whole key is removed, even if no slot
        /// was cleared. Example: names Short "A" and Medium "" clear only MediumName and keep the
        /// key; Short "" and Medium "" clear ShortName on the first call and remove the key, so the
        /// second call only repeats the removal.
        /// </summary>
        private static void RemoveNameFromCompetitor(Competitor competitor, OutputNamesType type, SaveNameEntry entry)
        {
            if (competitor.AdditionalNames.ContainsKey(entry.OutputTypeName))
            {
                switch (type)
                {
                    case OutputNamesType.ShortName:
                        competitor.AdditionalNames[entry.OutputTypeName].ShortName = null;
                        break;
                    case OutputNamesType.MediumName:
                        competitor.AdditionalNames[entry.OutputTypeName].MediumName = null;
                        break;
                    case OutputNamesType.LongName:
                        competitor.AdditionalNames[entry.OutputTypeName].LongName = null;
                        break;
                    case OutputNamesType.TeamName:
                        competitor.AdditionalNames[entry.OutputTypeName].TeamName = null;
                        break;
                }
            }
            if (entry.Names.All(e => string.IsNullOrEmpty(e.Content)))
            {
                competitor.AdditionalNames.Remove(entry.OutputTypeName);
            }
        }

        /// <summary>
        /// Same steps as RemoveNameFromCompetitor, applied to the Person's names, with FamilyName
        /// handled in place of TeamName.
        /// </summary>
        private static void RemoveNameFromPerson(Person person, OutputNamesType type, SaveNameEntry entry)
        {
            if (person.AdditionalNames.ContainsKey(entry.OutputTypeName))
            {
                switch (type)
                {
                    case OutputNamesType.ShortName:
                        person.AdditionalNames[entry.OutputTypeName].ShortName = null;
                        break;
                    case OutputNamesType.MediumName:
                        person.AdditionalNames[entry.OutputTypeName].MediumName = null;
                        break;
                    case OutputNamesType.LongName:
                        person.AdditionalNames[entry.OutputTypeName].LongName = null;
                        break;
                    case OutputNamesType.FamilyName:
                        person.AdditionalNames[entry.OutputTypeName].FamilyName = null;
                        break;
                }
            }
            if (entry.Names.All(e => string.IsNullOrEmpty(e.Content)))
            {
                person.AdditionalNames.Remove(entry.OutputTypeName);
            }
        }
    }
}
