/*
 * Reads and saves the university data held on a person's Single competitor record. Each call opens
 * its own session and transaction. The read rolls back, and a missing person, Single or University
 * yields an empty response. The save creates a missing Single and University first, maps the
 * request onto the University, sets its nation, and commits.
 */
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Athletes.UniversityFields;

namespace MelbeVex.People
{
  [AuthorizeClients(Clients = "FullAccess")]
  public class UniversityNamesHub : Hub, IUniversityNames
  {
    #region Properties

    public IMapper Mapper { get; set; }
    public ISessionManager SessionManager { get; set; }

    #endregion

    #region IUniversityNames Members

    public GetUniversityNamesResponse GetUniversityNames(GetUniversityNamesRequest request)
    {
      GetUniversityNamesResponse response;

      using (NHibernate.ISession session = SessionManager.GetSession())
      using (NHibernate.ITransaction tr = session.BeginTransaction())
      {
        Person person = session.Get<Person>(request.PersonId);

        // Covers three cases: an unknown person id, a person without a Single, and a Single
        // without a University. Each returns an empty response with no PersonId.
        if (person?.Single?.University == null)
        {
          tr.Rollback();
          return new GetUniversityNamesResponse();
        }

        response = Mapper.Map<GetUniversityNamesResponse>(person.Single.University);
        response.PersonId = request.PersonId;

        // The data is only read, so the transaction is rolled back.
        tr.Rollback();
      }

      return response;
    }

    public GetUniversityNamesResponse SaveUniversityNames(SaveUniversityNamesRequest request)
    {
      GetUniversityNamesResponse response;

      using (NHibernate.ISession session = SessionManager.GetSession())
      using (NHibernate.ITransaction tr = session.BeginTransaction())
      {
        Person person = session.Get<Person>(request.PersonId);

        if (person == null)
        {
          tr.Rollback();
          return new GetUniversityNamesResponse();
        }

        // The Single is saved before the University is created, so the new University can refer to
        // a persisted competitor.
        if (person.Single == null)
        {
          person.Single = new Single(person);
          session.Save(person.Single);
        }

        if (person.Single.University == null)
        {
          person.Single.University = new University { Competitor = person.Single };
        }

        Mapper.Map(request, person.Single.University);
        // A null or empty NocCode clears the nation; any other value is looked up by code.
        person.Single.University.Nation = string.IsNullOrEmpty(request.NocCode) ? null : session.Get<Nation>(request.NocCode);

        session.SaveOrUpdate(person.Single.University);

        // The fallback supplies an empty response if mapping returns null.
        response = Mapper.Map<GetUniversityNamesResponse>(person.Single?.University) ?? new GetUniversityNamesResponse();
        response.PersonId = request.PersonId;

        tr.Commit();
      }

      return response;
    }

    #endregion
  }
}
