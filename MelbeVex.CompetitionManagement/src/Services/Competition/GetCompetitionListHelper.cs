/*
 * Reads every competition event and maps each one to a CompetitionDto for the event list response.
 * The query and the mapping run inside one session and transaction, so any lazy data the mapper
 * touches is loaded while the session is open.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Criterion;
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class GetCompetitionListHelper
{
    public IMapper Mapper { get; set; }
    public ISessionManager SessionManager { get; set; }

    public GetEventListResponse GetCompetitionList(ServiceContracts.Request request = null)
    {
        var response = new GetEventListResponse();
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var mainEvents = session.QueryOver<CompetitionEvent>().List();

                foreach (var ev in mainEvents)
                {
                    // The list is created on the first event, so with no events in storage Events
                    // stays null instead of being an empty list.
                    if (response.Events == null) response.Events = [];
                    var evDto = Mapper.Map<CompetitionDto>(ev);

                    response.Events.Add(evDto);
                }

                transaction.Commit();
            }
        }

        return response;
    }
}
