/*
 * Exposes result clearing as a SignalR hub that only FullAccess clients may call. DeleteResults
 * clears a whole competition through CompetitionClearer, and DeleteSegmentResults clears one
 * segment through SegmentClearer. Each call opens its own session and transaction, and the commit
 * persists the in-memory resets made by the clearers.
 */
using MelbeVex.CompetitionManagement.Services.Segment;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Services.Competition;

[AuthorizeClients(Clients = "FullAccess")]
public class ResultClearerHub : Hub, IResultClearer
{
    public ICompetitionClearer CompetitionClearer { get; set; }
    public ISegmentClearer SegmentClearer { get; set; }
    public ISessionManager SessionManager { get; set; }

    public Response DeleteResults(DeleteResultsRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // The event is fetched with Get, and CompetitionClearer changes it in place, so
                // the commit that follows writes those changes back.
                var competitionEvent = session.Get<CompetitionEvent>(request.CompetitionId);

                CompetitionClearer.ClearCompetition(competitionEvent);

                transaction.Commit();
            }
        }

        return new Response();
    }

    public Response DeleteSegmentResults(DeleteSegmentResultsRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var segment = session.Get<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                SegmentClearer.ClearSegment(segment, true);

                transaction.Commit();
            }
        }

        return new Response();
    }
}
