/*
 * Reads and replaces a competitor's accreditations for SignalR clients. Both hub methods open a
 * session and transaction from SessionManager and resolve the competitor through GetCompetitor,
 * which turns a person id into that person's Single. They then work on the competitor's dictionary
 * of accreditations keyed by competition setting. Reads map the dictionary values to DTOs and roll
 * back; saves rebuild the whole dictionary from the request and commit.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;

namespace MelbeVex.People
{
    /// <summary>
    /// Hub for getting and saving Accreditations.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class AccreditationHub : Hub, IAccreditationService
    {
        /// <summary>
        /// Both properties must be assigned before any hub method runs, since each method
        /// dereferences them without a check.
        /// </summary>
        public IMapper           Mapper         { get; set; }
        public ISessionManager   SessionManager { get; set; }

        public GetAccreditationResponse GetAccreditations(GetAccreditationsRequest request)
        {
            var response = new GetAccreditationResponse
                               {
                                   Accreditations = new List<AccreditationDto>()
                               };
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Competitor competitor = GetCompetitor(request.CompetitorType, request.Identifier.Id, session);
                if (competitor != null)
                {
                    IDictionary<CompetitionSetting, Accreditation> accreditations = competitor.GetAccreditations();
                    response.Accreditations = accreditations.Select(
                        accreditationsValue => Mapper.Map<AccreditationDto>(
                            accreditationsValue.Value)).ToList();
                }
                // Rolling back ends the read without writing anything, which also discards a
                // Single that GetCompetitor may have saved for a person who had none.
                transaction.Rollback();
            }
            return response;
        }

        public Response SaveAccreditations(SaveAccreditationsRequest request)
        {
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Competitor competitor = GetCompetitor(request.Type, request.CompetitorId, session);
                if (competitor == null)
                {
                    transaction.Rollback();
                    return new Response();
                }               
                IDictionary<CompetitionSetting, Accreditation> accreditations = competitor.GetAccreditations();
                // Saving replaces rather than merges: every stored accreditation is dropped first,
                // so a request with an empty list leaves the competitor with none.
                accreditations.Clear();
                foreach (AccreditationDto accreditation in request.Accreditations)
                {
                    // Load returns an NHibernate proxy without querying, so an unknown SettingsId
                    // is not detected here. Add does not accept a key already present, so two DTOs
                    // for the same setting make the save throw before Commit.
                    var setting = session.Load<CompetitionSetting>(accreditation.SettingsId);
                    var acc = Mapper.Map<Accreditation>(accreditation);

                    accreditations.Add(setting, acc);
                }
                
                session.Save(competitor);
                transaction.Commit();
            }
            return new Response();
        }

        /// <summary>
        /// Returns null for id 0 or a missing person. For CompetitorType.Person the id is a Person
        /// id, and the result is that person's Single, created and saved on first use; after the
        /// save it returns person.Single, not the local. Any other type reads a Competitor by id.
        /// </summary>
        private static Competitor GetCompetitor(CompetitorType type, int id,ISession session)
        {
            if (id == 0)
            {
                return null;
            }
            if (type == CompetitorType.Person)
            {
                var person = session.Get<Person>(id);
                if (person == null)
                {
                    return null;
                }
                if (person.Single != null)
                {
                    return person.Single;
                }
                var single = new Single(person);
                session.Save(single);
                return person.Single;
            }
            return session.Get<Competitor>(id);
        }
    }
}
