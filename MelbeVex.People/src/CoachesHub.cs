/*
 * Reads and replaces the coaches of a competitor for SignalR clients: a collection of coaching
 * persons plus two free-text coach strings. Both hub methods resolve the competitor through
 * GetCompetitor inside a session and transaction from SessionManager, mapping a person id to that
 * person's Single. Reads return coach ids and roll back. Saves overwrite the collection and both
 * strings, then commit.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Coaches;

namespace MelbeVex.People
{
    /// <summary>
    /// Hub for loading and saving coaches.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class CoachesHub : Hub, ICoachesService
    {
        public ISessionManager SessionManager { get; set; }

        public GetCoachesResponse GetCoaches(GetCoachesRequest request)
        {
            var response = new GetCoachesResponse();
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // This helper takes the id before the type. A missing competitor or a null Coaches
                // collection yields an empty id list, and both strings stay null.
                Competitor competitor = GetCompetitor(request.IdentifierOfCompetitor.Id, request.CompetitorType, session);
                response.Coaches = competitor?.Coaches?.Select(
                    person => person.Id).ToList() ?? new List<int>();
                response.CoachesString = competitor?.CoachesString;
                response.CoachesStringTv = competitor?.CoachesStringTv;
                // The rollback keeps the read from writing anything, including a Single that
                // GetCompetitor may have just saved.
                transaction.Rollback();
            }

            return response;
        }

        /// <inheritdoc/>
        public Response SaveCoaches(SaveCoachesRequest request)
        {
            using (var session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Competitor competitor = GetCompetitor(request.IdentifierOfCompetitor.Id, request.CompetitorType, session);
                if (competitor == null)
                {
                    transaction.Rollback();
                    return new Response();
                }
                // Coaches are replaced, not merged; a null Coaches list in the request leaves the
                // competitor with none.
                competitor.Coaches.Clear();
                if (request.Coaches != null)
                {
                    foreach (int coach in request.Coaches)
                    {
                        // Load gives a proxy without querying, so an unknown coach id is not
                        // detected at this point.
                        var personCoach = session.Load<Person>(coach);
                        competitor.Coaches.Add(personCoach);
                    }
                }
               
                // Both strings are overwritten even when the request carries null for them.
                competitor.CoachesString = request.CoachesString;
                competitor.CoachesStringTv = request.CoachesStringTv;

                session.Save(competitor);
                transaction.Commit();
            }
            return new Response();
        }

        /// <summary>
        /// Returns null for id 0 or a missing person. For Person type it returns that person's
        /// Single, creating and saving one if absent; any other type reads a Competitor by id.
        /// </summary>
        private static Competitor GetCompetitor(int id,CompetitorType type, ISession session)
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
