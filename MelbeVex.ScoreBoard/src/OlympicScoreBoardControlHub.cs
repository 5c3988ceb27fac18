/*
 * Receives scoreboard control commands over SignalR and passes each one on to the scoreboard hub
 * and, when it is set, to the timing and scoring feed hub. Most commands open an NHibernate
 * session and transaction, load the segment named in the request, and work out a result system
 * code and the values the display needs. They then send the request and roll the transaction back,
 * so the read commits nothing. Many commands also publish a ScoreboardScreenPublishEvent through
 * the Prism event aggregator before sending, so other parts of the program learn which screen is
 * showing for which segment. Several commands take the current segment or competitor from the run
 * segment cache instead of from the request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Scoreboard;
using MelbeVex.Infrastructure.Exception;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using Response = ServiceContracts.Response;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.ScoreBoard;

/// <summary>
/// Collaborators arrive through settable properties, not the constructor, so they must be assigned
/// before any command or connection callback runs. TimingScoringFeedHub is the one property every
/// call site checks for null with the ?. operator.
/// </summary>
[AuthorizeClients(Clients = "FullAccess")]
public class OlympicScoreBoardControlHub : Hub, IScoreBoardControlHub
{
    #region Fields

    /// <summary>
    /// Kept so that events other than the screen event can be fetched at the moment they are
    /// raised, as IntermediateResultSent is in PresentResult.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;

    /// <summary>
    /// Resolved once in the constructor and reused by PublishScoreboardScreen, so every screen
    /// notice from this hub goes through the same event instance.
    /// </summary>
    private readonly ScoreboardScreenPublishEvent _scoreboardScreenPublishEvent;

    #endregion

    #region Constructors

    public OlympicScoreBoardControlHub(IEventAggregator eventAggregator)
    {
        _eventAggregator = eventAggregator;

        _scoreboardScreenPublishEvent = eventAggregator.GetEvent<ScoreboardScreenPublishEvent>();
    }

    #endregion

    #region  Implementation of Interfaces

    #region IScoreBoardControlHub

    #region Properties

    public ILoggingWrapper LoggingWrapper { get; set; }

    public IMapper Mapper { get; set; }

    public IResultSystemCode ResultSystemCode { get; set; }

    public IRunSegmentCache RunSegmentCache { get; set; }

    public IScoreBoardHub ScoreBoardHub { get; set; }

    public IScoreboardNamesGenerator ScoreboardNamesGenerator { get; set; }

    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public ISessionManager SessionManager { get; set; }

    /// <summary>
    /// Optional target. When it is null, each forwarding call to it is skipped and the scoreboard
    /// hub still receives the request. ShowClock and UpdateScoreboardNames never forward to it at
    /// all.
    /// </summary>
    public ServiceContracts.TimingScoringFeed.ITimingScoringFeedHub TimingScoringFeedHub { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Needs no database access: the segment id comes from the run segment cache, not the request,
    /// and the same request object goes unchanged to both hubs.
    /// </summary>
    public Response Clear(ClearRequest request)
    {
        var segmentId = RunSegmentCache.GetSegmentId();
        // Uses the static ClearType overload. For example, ClearType.ClockOnly gives
        // ScoreboardScreenType.ClearClock, and any value other than All or ClockOnly is announced
        // as Athlete.
        var scoreboardScreenType = GetScoreboardScreenType(request.Clear);
        var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                              {
                                                  Type = scoreboardScreenType,
                                                  SegmentId = segmentId
                                              };

        PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);

        ScoreBoardHub.Clear(request);
        TimingScoringFeedHub?.ClearScoreBoard(request);

        return new Response();
    }

    public Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(request.SegmentId);
            var showWarmupGroupRequest = new ShowWarmupGroupRequest
                                         {
                                             ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment),
                                             WarmupGroupNumber = request.WarmupGroupNumber,
                                             StartNumber = CalcFirstStartNumber(segment, request.WarmupGroupNumber),
                                         };

            var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                                  {
                                                      Type = ScoreboardScreenType.WarmupGroup,
                                                      SegmentId = segment.Id,
                                                      WarmupGroup = request.WarmupGroupNumber
                                                  };

            PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);

            ScoreBoardHub.ShowWarmupGroup(showWarmupGroupRequest);
            TimingScoringFeedHub?.ShowWarmupGroupScoreBoard(showWarmupGroupRequest);
            // The transaction is used only to read the segment, so it is rolled back and nothing
            // done through the session is committed. The same pattern ends every session block in
            // this class.
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Works like PresentWarmupGroup, but the screen to show comes from the request and its event
    /// type is mapped from Screen through the Mapper.
    /// </summary>
    public Response PresentAutomaticScreens(PresentAutomaticScreenRequest presentAutomaticScreenRequest)
    {
        // Created before the session opens and filled in inside it; only the screen and result
        // system code are set.
        var getShowAutomaticScreenRequest = new ShowAutomaticScreenRequest();

        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(presentAutomaticScreenRequest.SegmentId);

            getShowAutomaticScreenRequest.Screen = presentAutomaticScreenRequest.Screen;
            getShowAutomaticScreenRequest.ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment);

            var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                                  {
                                                      Type = GetScoreboardScreenType(presentAutomaticScreenRequest.Screen),
                                                      SegmentId = segment.Id
                                                  };
            PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);

            ScoreBoardHub.ShowAutomaticScreen(getShowAutomaticScreenRequest);
            TimingScoringFeedHub?.ShowAutomaticScreenScoreBoard(getShowAutomaticScreenRequest);
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Unlike the other Present methods that change the screen, this one publishes no
    /// ScoreboardScreenPublishEvent. Only the two hubs are told.
    /// </summary>
    public Response PresentIndividualAthlete(PresentIndividualAthleteRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var personAccreditationIdentifier = string.Empty;
            var segment = session.Get<Segment>(request.SegmentId);
            // The request's CompetitorIdentifier is used directly as the CompetitorResult primary
            // key.
            var competitorResult = session.Get<CompetitorResult>(request.CompetitorIdentifier);
            // Resolves which competitor actually takes part in this segment, from the entry's
            // competitor and the result's own competitor. The type test in the switch depends on
            // this value.
            var participatingCompetitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);

            // Which accreditation map is searched depends on the category type. Men, Ladies and
            // SoloIceDance use person accreditations, Pairs and IceDance use couple accreditations.
            // Any other type leaves the identifier as an empty string.
            switch(segment.ParentCategory.Type)
            {
                case Category.Types.Men:
                case Category.Types.Ladies:
                case Category.Types.SoloIceDance:
                {
                    // The property pattern matches only a Single whose Person is not null and
                    // binds that person. ContainsKey guards the indexer against a missing key, and
                    // when the stored accreditation is null the identifier becomes null rather
                    // than empty.
                    if(participatingCompetitor is Single { Person: { } person } && segment.ParentCategory.ParentEvent.CompetitionSetting.PersonAccreditations.ContainsKey(person))
                    {
                        personAccreditationIdentifier = segment.ParentCategory.ParentEvent.CompetitionSetting.PersonAccreditations[person]?.AccreditationId;
                    }

                    break;
                }
                case Category.Types.Pairs:
                case Category.Types.IceDance:
                {
                    // Mirrors the single-skater case using couple accreditations. A participating
                    // competitor that is not a Couple leaves the identifier as an empty string.
                    if(participatingCompetitor is Couple couple && segment.ParentCategory.ParentEvent.CompetitionSetting.CoupleAccreditations.ContainsKey(couple))
                    {
                        personAccreditationIdentifier = segment.ParentCategory.ParentEvent.CompetitionSetting.CoupleAccreditations[couple]?.AccreditationId;
                    }

                    break;
                }
            }

            var showIndividualAthletesRequest = new ShowIndividualAthletesRequest
                                                {
                                                    ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment),
                                                    PersonIdentifier = personAccreditationIdentifier
                                                };
            ScoreBoardHub.ShowIndividualAthlete(showIndividualAthletesRequest);
            TimingScoringFeedHub?.ShowIndividualAthleteScoreBoard(showIndividualAthletesRequest);
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Looks up the accreditation of the official named by PersonIdentifier in the competition
    /// event's person accreditations. Only the result system code and that accreditation id are
    /// sent.
    /// </summary>
    public Response PresentIndividualOfficials(PresentIndividualOfficialsRequest presentIndividualOfficialsRequest)
    {
        var getShowIndividualJudgesRequest = new ShowIndividualJudgesRequest();

        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(presentIndividualOfficialsRequest.SegmentId);
            var person = session.Get<Person>(presentIndividualOfficialsRequest.PersonIdentifier);
            var competitionEvent = segment.ParentCategory.ParentEvent;

            getShowIndividualJudgesRequest.ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment);

            // A person with no entry in the map gives a null accreditation, so
            // AccreditationIdentifier is sent as null instead of an exception being raised.
            var accreditation = competitionEvent.CompetitionSetting.PersonAccreditations.ContainsKey(person) ? competitionEvent.CompetitionSetting.PersonAccreditations[person] : null;
            getShowIndividualJudgesRequest.AccreditationIdentifier = accreditation?.AccreditationId;

            ScoreBoardHub.ShowIndividualJudges(getShowIndividualJudgesRequest);
            TimingScoringFeedHub?.ShowIndividualJudgesScoreBoard(getShowIndividualJudgesRequest);
            transaction.Rollback();
        }

        return new Response();
    }

    public Response PresentResult(PresentResultRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(request.SegmentId);
            // The competitor comes from the run segment cache, not the request, and is searched
            // only within this segment's results. If the cached result belongs to another segment,
            // competitorResult is null and AccrediationId is sent as null.
            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            var competitorResult = segment.CompetitorResults.FirstOrDefault(x => x.Id == competitorResultId);

            var showIndividualAthletesRequest = new ShowAutomaticScreenRequest
                                                {
                                                    ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment),
                                                    Screen = request.Screen,
                                                    AccrediationId = competitorResult?.Entry.Competitor.GetAccreditation(competitorResult.ParentSegment.ParentCategory.ParentEvent)
                                                                                     ?.AccreditationId,
                                                };
            // The screen event is published before either hub is called, as in the other
            // screen-changing methods.
            var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                                  {
                                                      Type = GetScoreboardScreenType(request.Screen),
                                                      SegmentId = segment.Id
                                                  };
            PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);

            ScoreBoardHub.ShowAutomaticScreen(showIndividualAthletesRequest);
            TimingScoringFeedHub?.ShowAutomaticScreenScoreBoard(showIndividualAthletesRequest);
            transaction.Rollback();
        }

        // Only the intermediate results screen raises IntermediateResultSent, and only after the
        // session has been closed; other result screens send no such notice.
        if(request.Screen == Screen.IntermediateResults)
        {
            _eventAggregator.GetEvent<IntermediateResultSent>().Publish(true);
        }

        return new Response();
    }

    /// <summary>
    /// Sends the team result screen with the request's highlight flag. No screen event is published
    /// for team results.
    /// </summary>
    public Response PresentTeamResult(PresentResultTeamRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(request.SegmentId);
            var getShowIndividualAthletesResultTeamRequest = new ShowResultTeamRequest
                                                             {
                                                                 ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment),
                                                                 Screen = request.Screen,
                                                                 WithHighlight = request.WithHighlight
                                                             };

            ScoreBoardHub.ShowIntermediateResultTeam(getShowIndividualAthletesResultTeamRequest);
            TimingScoringFeedHub?.ShowIntermediateResultTeam(getShowIndividualAthletesResultTeamRequest);
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Ignores the contents of its request and uses the cached segment id. It throws
    /// SegmentNotFoundException before anything is sent when that segment cannot be loaded.
    /// </summary>
    public Response ResendInitDataToScoreboard(Request request)
    {
        var segmentId = RunSegmentCache.GetSegmentId();

        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(segmentId);
            // Checked here because SendSegmentChanged reads the segment to build the result system
            // code.
            if(segment == null)
            {
                throw new SegmentNotFoundException();
            }
            SendSegmentChanged(segment);
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Publishes the ShowClock screen for the cached segment and forwards the request only to the
    /// scoreboard hub. No session is opened.
    /// </summary>
    public Response ShowClock(ShowClockRequest request)
    {
        var segmentId = RunSegmentCache.GetSegmentId();
        var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                              {
                                                  Type = ScoreboardScreenType.ShowClock,
                                                  SegmentId = segmentId
                                              };

        PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);

        ScoreBoardHub.ShowClock(request);

        return new Response();
    }

    /// <summary>
    /// Passes the place to show and the team member flag through unchanged, with the result system
    /// code of the requested segment. No screen event is published.
    /// </summary>
    public Response ShowVictoryCeremony(PresentVictoryCeremonyRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var segment = session.Get<Segment>(request.SegmentId);
            var showVictoryCeremonyRequest = new ShowVictoryCeremonyRequest
                                             {
                                                 ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment),
                                                 PlaceToShow = request.PlaceToShow,
                                                 ShowTeamMembers = request.ShowTeamMembers
                                             };

            ScoreBoardHub.ShowVictoryCeremony(showVictoryCeremonyRequest);
            TimingScoringFeedHub?.ShowVictoryCeremonyScoreBoard(showVictoryCeremonyRequest);
            transaction.Rollback();
        }

        return new Response();
    }

    /// <summary>
    /// Builds the full name list for one competition event and sends it only to the scoreboard hub.
    /// The entries come in this order: person, couple, then team accreditations.
    /// </summary>
    public Response UpdateScoreboardNames(UpdateScoreboardNamesRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            // The competition event is loaded by request.CompetitionId. The segment is not
            // involved in gathering the names.
            var competitionSetting = session.Get<CompetitionEvent>(request.CompetitionId).CompetitionSetting;
            // Starts from an empty list made with a collection expression, so each AddRange can
            // append one accreditation map in turn.
            var scoreboardNamesRequest = new ScoreboardNamesRequest { ScoreboardNames = [] };

            // Select is deferred, but AddRange enumerates it at once. The accreditation maps and
            // name generators are therefore read while the session is still open.
            var personAccreditations = competitionSetting.PersonAccreditations
                                                         .Select(x => GetScoreboardNameContainer(x.Key, x.Value));
            // Each entry becomes one container; the GetScoreboardNameContainer overload is picked
            // at compile time from the key type of the map.
            scoreboardNamesRequest.ScoreboardNames.AddRange(personAccreditations);

            var coupleAccreditations = competitionSetting.CoupleAccreditations
                                                         .Select(x => GetScoreboardNameContainer(x.Key, x.Value));
            scoreboardNamesRequest.ScoreboardNames.AddRange(coupleAccreditations);

            var teamAccreditations = competitionSetting.TeamAccreditations
                                                       .Select(x => GetScoreboardNameContainer(x.Key, x.Value));
            scoreboardNamesRequest.ScoreboardNames.AddRange(teamAccreditations);

            // The cached segment id only labels the published screen event; the names sent cover
            // the whole competition event.
            var segmentId = RunSegmentCache.GetSegmentId();

            var scoreboardScreenPublishEvenArgs = new ScoreboardScreenPublishEventArgs
                                                  {
                                                      Type = ScoreboardScreenType.ScoreboardNames,
                                                      SegmentId = segmentId
                                                  };

            PublishScoreboardScreen(scoreboardScreenPublishEvenArgs);
            ScoreBoardHub.RefreshScoreboardNames(scoreboardNamesRequest);

            transaction.Rollback();
        }

        return new Response();
    }

    #endregion

    #endregion

    #region IHub

    public override Task OnConnectedAsync()
    {
        // Connection events are logged at Info level using the hub context that GetLogMessage
        // reads from this instance.
        var logMessage = this.GetLogMessage(ConnectionStatus.Connected);
        LoggingWrapper.Info(logMessage);

        return base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(System.Exception exception)
    {
        // Disconnects are logged at Warn level. Under SignalR the exception is null when the
        // client disconnects normally, so the message must allow for a missing exception.
        var logMessage = this.GetLogMessage(ConnectionStatus.Disconnected, exception);
        LoggingWrapper.Warn(logMessage);

        return base.OnDisconnectedAsync(exception);
    }

    #endregion

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds a time schedule for the segment and keeps competitor entries of the requested warm-up
    /// group whose result has no IRM. It returns the first one's start number in schedule order.
    /// For example, entries 7 (with IRM), 8 and 9 in group 2 give 8, and a group with no such
    /// entries gives 0.
    /// </summary>
    private int CalcFirstStartNumber(Segment segment, int requestWarmupGroupNumber)
    {
        // The calculator is obtained from the factory and handed back to the factory's Dispose
        // instead of being disposed directly.
        var scheduletCalc = SegmentScheduleCalcFactory.Create();
        var timeSchedule = scheduletCalc.CreateTimeSchedule(segment);
        var warmupTimeEntrys = timeSchedule.Times.Where(entry => entry.WarmupGroup == requestWarmupGroupNumber
                                                                 && entry.Type == Infrastructure.DomainModel.TimeSchedule.TimeEntry.Types.Competitor
                                                                 && !entry.CompetitorResult.HasIrm());

        SegmentScheduleCalcFactory.Dispose(scheduletCalc);

        var firstStartNumber = warmupTimeEntrys.FirstOrDefault()?.StartNumber ?? 0;

        return firstStartNumber;
    }

    /// <summary>
    /// Fills all three name lengths for a person through the names generator, keyed by the
    /// accreditation id.
    /// </summary>
    private ScoreboardNameContainer GetScoreboardNameContainer(Person person, Accreditation accreditation)
    {
        var scoreboardNameContainer = new ScoreboardNameContainer
                                      {
                                          AccredationId = accreditation.AccreditationId,
                                          ShortName = ScoreboardNamesGenerator.GetNameShortFrom(person),
                                          MediumName = ScoreboardNamesGenerator.GetNameMediumFrom(person),
                                          LongName = ScoreboardNamesGenerator.GetNameLongFrom(person)
                                      };

        return scoreboardNameContainer;
    }

    /// <summary>
    /// Same container as the Person overload, but names come from the generator's Competitor
    /// overloads, for couple and team entries whose keys resolve here.
    /// </summary>
    private ScoreboardNameContainer GetScoreboardNameContainer(Competitor competitor, Accreditation accreditation)
    {
        var scoreboardNameContainer = new ScoreboardNameContainer
                                      {
                                          AccredationId = accreditation.AccreditationId,
                                          ShortName = ScoreboardNamesGenerator.GetNameShortFrom(competitor),
                                          MediumName = ScoreboardNamesGenerator.GetNameMediumFrom(competitor),
                                          LongName = ScoreboardNamesGenerator.GetNameLongFrom(competitor)
                                      };

        return scoreboardNameContainer;
    }

    /// <summary>
    /// Only All and ClockOnly have their own screen type (Clear and ClearClock); every other clear
    /// value is announced as the Athlete screen.
    /// </summary>
    private static ScoreboardScreenType GetScoreboardScreenType(ClearType clearType)
    {
        ScoreboardScreenType scoreboardScreenType;

        switch(clearType)
        {
            case ClearType.All:
                scoreboardScreenType = ScoreboardScreenType.Clear;
                break;
            case ClearType.ClockOnly:
                scoreboardScreenType = ScoreboardScreenType.ClearClock;
                break;
            default:
                scoreboardScreenType = ScoreboardScreenType.Athlete;
                break;
        }

        return scoreboardScreenType;
    }

    /// <summary>
    /// The result depends entirely on the Screen to ScoreboardScreenType mapping in the injected
    /// Mapper configuration. PresentAutomaticScreens and PresentResult both rely on it.
    /// </summary>
    private ScoreboardScreenType GetScoreboardScreenType(Screen screen)
    {
        return Mapper.Map<ScoreboardScreenType>(screen);
    }

    /// <summary>
    /// The single path every screen notice in this class takes; all callers publish before
    /// forwarding to the hubs.
    /// </summary>
    private void PublishScoreboardScreen(ScoreboardScreenPublishEventArgs args)
    {
        _scoreboardScreenPublishEvent.Publish(args);
    }

    /// <summary>
    /// Tells both hubs the segment has changed by sending only its result system code. The caller
    /// must pass a loaded, non-null segment.
    /// </summary>
    private void SendSegmentChanged(Segment segment)
    {
        var segmentChangeRequest = new SegmentChangeRequest
                                   {
                                       ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Segment)
                                   };

        ScoreBoardHub.SegmentChange(segmentChangeRequest);
        TimingScoringFeedHub?.SegmentChangeScoreBoard(segmentChangeRequest);
    }
    #endregion
}
