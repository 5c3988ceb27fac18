/*
 * Turns competition events and state-machine transitions into page-generation requests sent to
 * WebsiteService. The constructor subscribes to three aggregator events on background threads and
 * hooks entry actions for two states, so the handlers run off the publisher's thread.
 * Complete-score results regenerate segment, index and category pages. Presented skaters, finished
 * results and the two state entries regenerate the segment page, plus team pages for team events.
 * Database sessions are used only to read navigation data, and every transaction is rolled back.
 */
using System.Collections.Generic;
using System.Linq;
using Appccelerate.StateMachine;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Workflow;
using MelbeVex.Website.Website;
using NHibernate;
using Prism.Events;

namespace MelbeVex.Website.Handling;

public class MessageListener
{
    /// <summary>
    /// Both injected properties are read by every handler, so they have to be assigned before the
    /// first subscribed event is published.
    /// </summary>
    public ISessionManager SessionManager { get; set; }
    public WebsiteService WebsiteService { get; set; }

    public MessageListener(IStateMachine<States, Actions> stateMachine, IEventAggregator eventAggregator)
    {
        // ResultChanged passes through a result-type filter; the other two events go straight to
        // segment-level regeneration.
        eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
        eventAggregator.GetEvent<SkaterPresented>().Subscribe(information => HandleStateMachineIn(information.SegmentId), ThreadOption.BackgroundThread);
        eventAggregator.GetEvent<ResultFinished>().Subscribe(information => HandleStateMachineIn(information.SegmentId), ThreadOption.BackgroundThread);

        // Entering IceIsEmpty (a selected segment) or ShowingScores regenerates the same pages as a
        // presented skater or a finished result; IceIsEmpty is also entered without a segment, at
        // start and when forced to idle.
        stateMachine.In(States.IceIsEmpty).ExecuteOnEntry((StateMachineEventArgs args) => HandleStateMachineIn(args?.Segment));
        stateMachine.In(States.ShowingScores).ExecuteOnEntry((StateMachineEventArgs args) => HandleStateMachineIn(args?.Segment));
    }

    void HandleResultChanged(ResultInformation resultInformation)
    {
        // Only CompleteScore results trigger regeneration; every other result type is ignored.
        if (resultInformation.Result != ResultType.CompleteScore)
        {
            return;
        }

        var requestedTypes = new List<ServiceContracts.Website.WebsiteType>
                             {
                                 ServiceContracts.Website.WebsiteType.SegmentResults,
                                 ServiceContracts.Website.WebsiteType.Index,
                                 ServiceContracts.Website.WebsiteType.CategoryResults
                             };

        RequestWebsiteCreation(requestedTypes, resultInformation.SegmentId);
    }

    /// <summary>
    /// A null segment, as on an IceIsEmpty entry without a selected segment, produces no request at
    /// all.
    /// </summary>
    void HandleStateMachineIn(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
    {
        if (segment != null)
        {
            HandleStateMachineIn(segment.Id);
        }
    }

    /// <summary>
    /// Always requests the segment results page first. A team competition then also gets the
    /// event's TeamResults page, and a NebelhornTrophy team competition additionally gets the Index
    /// page. A non-team event yields one request, a team event two, and a NebelhornTrophy team
    /// event three.
    /// </summary>
    void HandleStateMachineIn(int segmentId)
    {
        // Create corresponding segment results page
        var segmentResultRequest = new ServiceContracts.Website.CreateWebsiteRequest
                                   {
                                       SegmentId = segmentId,
                                       WebsiteType = ServiceContracts.Website.WebsiteType.SegmentResults
                                   };
        WebsiteService.CreateWebsite(segmentResultRequest);
        
        // Get competition event id
        var competitionEventId = 0;
        var isTeamCompetition = false;
        var requireTeamStandingsWebsite = false;
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            // The navigation is read while the session is open; the needed values are copied into
            // locals because they are used after the session is disposed.
            var competitionEvent = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(segmentId).ParentCategory.ParentEvent;
            isTeamCompetition = competitionEvent.IsTeamCompetition;
            competitionEventId = competitionEvent.Id;
            requireTeamStandingsWebsite = competitionEvent.CompetitionSetting.CompetitionType == MelbeVex.Infrastructure.DomainModel.Competition.CompetitionType.NebelhornTrophy;
            // Nothing is written, so the transaction only scopes the reads and is rolled back.
            transaction.Rollback();
        }
        
        // Check for team event
        if (!isTeamCompetition)
        {
            return;
        }
        
        // Create team standing website
        var teamStandingsRequest = new ServiceContracts.Website.CreateWebsiteRequest
                                   {
                                       CompetitionEventId = competitionEventId,
                                       WebsiteType = ServiceContracts.Website.WebsiteType.TeamResults
                                   };
        WebsiteService.CreateWebsite(teamStandingsRequest);

        // Check for index website creation
        if (!requireTeamStandingsWebsite)
        {
            return;
        }
        
        // Create index website
        var teamStandingsWebsiteRequest = new ServiceContracts.Website.CreateWebsiteRequest
                                          {
                                              CompetitionEventId = competitionEventId,
                                              WebsiteType = ServiceContracts.Website.WebsiteType.Index
                                          };
        WebsiteService.CreateWebsite(teamStandingsWebsiteRequest);
    }

    /// <summary>
    /// Sends one request per requested type, each carrying the segment, its category and its event
    /// ids. The CreateWebsite calls happen while the session is still open.
    /// </summary>
    void RequestWebsiteCreation(IEnumerable<ServiceContracts.Website.WebsiteType> requestedTypes, int segmentId)
    {
        using (var session = SessionManager.GetSession())
        using (var transaction = session.BeginTransaction())
        {
            var segment = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(segmentId);

            foreach (var requestedType in requestedTypes)
            {
                var request = new ServiceContracts.Website.CreateWebsiteRequest
                              {
                                  SegmentId = segment.Id,
                                  CategoryId = segment.ParentCategory.Id,
                                  CompetitionEventId = segment.ParentCategory.ParentEvent.Id,
                                  WebsiteType = requestedType
                              };
                WebsiteService.CreateWebsite(request);
            }

            transaction.Rollback();
        }
    }
}
