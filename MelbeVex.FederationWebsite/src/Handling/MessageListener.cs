/*
 * Turns competition events into website creation requests on the website hub. The constructor
 * registers Prism event subscriptions and state machine entry actions that route to handlers. Each
 * handler decides which website types a change affects and reads the segment, category and event
 * ids through a read-only NHibernate session. It then sends one CreateWebsiteRequest per type.
 * Every handler uses the SessionManager and WebsiteHub properties, which are set from outside.
 */
using Castle.MicroKernel;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Segments;
using Appccelerate.StateMachine;
using MelbeVex.Infrastructure.Workflow;
using NHibernate.Linq;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Website;
using System.Collections.Generic;

namespace MelbeVex.FederationWebsite.Handling
{
  public class MessageListener 
  {
    public ISessionManager SessionManager { get; set; }
    public IWebsiteHub WebsiteHub { get; set; }

    public MessageListener(IStateMachine<States, Actions> stateMachine, IEventAggregator eventAggregator)
    {
      // BackgroundThread runs each handler off the thread that publishes the event.
      eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged,ThreadOption.BackgroundThread);
      eventAggregator.GetEvent<SegmentInformationChanged>().Subscribe(HandleSegmentInformationChanged,ThreadOption.BackgroundThread);
      eventAggregator.GetEvent<SkaterPresented>().Subscribe(information => HandleStateMachineIn(information.SegmentId),ThreadOption.BackgroundThread);
      eventAggregator.GetEvent<ResultFinished>().Subscribe(information => HandleStateMachineIn(information.SegmentId), ThreadOption.BackgroundThread);
      // Entering either the segment competition or the presenting skater state triggers the same
      // overview refresh as a presented skater or a finished result.
      stateMachine.In(States.SegmentCompetition)
        .ExecuteOnEntry<StateMachineEventArgs>((args) => HandleStateMachineIn(args.Segment.Id));
      stateMachine.In(States.PresentingSkater)
        .ExecuteOnEntry<StateMachineEventArgs>((args) => HandleStateMachineIn(args.Segment.Id));
    }

    private void HandleResultChanged(ResultInformation resultInformation)
    {
      // Only protocol results lead to website requests; every other result type is ignored.
      if (resultInformation.Result != ResultType.Protocol)
      {
        return;
      }

      var requestedTypes = new List<WebsiteType>
      {
        WebsiteType.Overview,
        WebsiteType.Results,
        WebsiteType.SkaterPresentation
      };

      RequestWebsiteCreation(requestedTypes,resultInformation.SegmentId);
    }

    private void HandleSegmentInformationChanged(SegmentInformation segmentInformation)
    {
      var requestedTypes = new List<WebsiteType>();
      // A penalty change refreshes five website types, while a start refreshes only the
      // livestream. A change type not listed here falls through with an empty list, so a session
      // is still opened and the segment loaded, but no request is sent.
      switch (segmentInformation.SegmentChange)
      {
        case SegmentChangeType.None:
          return;
        case SegmentChangeType.Started:
          requestedTypes.Add(WebsiteType.Livestream);
          break;
        case SegmentChangeType.PennaltyAdded:
        case SegmentChangeType.PennaltyRemoved:
          requestedTypes.Add(WebsiteType.Livestream);
          requestedTypes.Add(WebsiteType.Overview);
          requestedTypes.Add(WebsiteType.Results);
          requestedTypes.Add(WebsiteType.SkaterPresentation);
          requestedTypes.Add(WebsiteType.Team);

          break;
      }

      RequestWebsiteCreation(requestedTypes, segmentInformation.SegmentId);
    }

    private void HandleStateMachineIn(int segmentId)
    {
      // This overview request carries only the segment id, without category or event ids.
      var request = new CreateWebsiteRequest
      {
        SegmentId = segmentId,
        WebsiteType = WebsiteType.Overview
      };
      WebsiteHub.CreateWebsite(request);
      // Stays 0 unless the segment belongs to a team competition, in which case the team overview
      // is also requested for the whole event.
      var competitionEventId = 0;
      var isTeam = false;
      using (var session = SessionManager.GetSession())
      using (var transaction = session.BeginTransaction())
      {
        var segment = session.Load<Segment>(segmentId);
        if (segment.ParentCategory.ParentEvent.IsTeamCompetition)
        {
          isTeam = true;
          competitionEventId = segment.ParentCategory.ParentEvent.Id;
        }
        // The lookup only reads, so the transaction is rolled back.
        transaction.Rollback();
      }
      if (!isTeam)
      {
        return;
      }
      var teamOverviewRequest = new CreateWebsiteRequest
      {
        CompetitionEventId = competitionEventId,
        WebsiteType = WebsiteType.TeamOverview
      };
      WebsiteHub.CreateWebsite(teamOverviewRequest);
    }
    
    /// <summary>
    /// All requests for one change share one session, and each carries the segment's id plus its
    /// category and event ids. For example, a penalty added on segment 7 sends five requests, all
    /// naming segment 7 and its parent category and event.
    /// </summary>
    private void RequestWebsiteCreation(IEnumerable<WebsiteType> requestedTypes,int segmentId)
    {
      using (var session = SessionManager.GetSession())
      using (var transaction = session.BeginTransaction())
      {
        var segment = session.Load<Segment>(segmentId);
        foreach (var website in requestedTypes)
        {
          var request = new CreateWebsiteRequest
          {
            SegmentId = segment.Id,
            CategoryId = segment.ParentCategory.Id,
            CompetitionEventId = segment.ParentCategory.ParentEvent.Id,
            WebsiteType = website
          };
          WebsiteHub.CreateWebsite(request);
        }
        // Only reads happen, so the transaction is rolled back.
        transaction.Rollback();
      }
    }
  }
}
