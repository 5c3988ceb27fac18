/*
 * Receives operator commands for the television graphics over SignalR and relays them as Show
 * requests. Most commands open a session and a transaction and load the segment by the request's
 * SegmentId. They stamp the outgoing request with the segment's television result system code and
 * send it to TelevisionHub and, when it is set, to TimingScoringFeedHub. They then roll the
 * transaction back. Apart from the event aggregator, dependencies arrive as settable properties.
 * Every command returns an empty Response.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using ServiceContracts.TimingScoringFeed;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Event.Results;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using Response = ServiceContracts.Response;
using DomainModel = MelbeVex.Infrastructure.DomainModel;

namespace MelbeVex.Television
{
    /// <summary>
    /// The attribute names FullAccess clients, whereas TelevisionHub is marked ReadAccess.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class TelevisionControlHub : Hub, ITelevisionControlHub
    {
        /// <summary>
        /// Used only by PresentResult to publish IntermediateResultSent.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Receives the connect and disconnect log entries.
        /// </summary>
        public ILoggingWrapper LoggingWrapper { get; set; }

        /// <summary>
        /// Turns a segment into the code sent with every outgoing request; it is always asked for
        /// Level.Television.
        /// </summary>
        public IResultSystemCode ResultSystemCode { get; set; }

        /// <summary>
        /// Supplies the current segment id and current competitor result id, which
        /// ResendInitDataToTelevision and PresentResult use instead of values from the request.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Receives every command and is called without a null check, so it must be set before any
        /// command arrives.
        /// </summary>
        public ITelevisionHub TelevisionHub { get; set; }

        /// <summary>
        /// Optional second target: every call goes through ?. so commands still reach the
        /// television when this is not set.
        /// </summary>
        public ITimingScoringFeedHub TimingScoringFeedHub { get; set; }

        public TelevisionControlHub(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Passes the request on unchanged, so no session is opened.
        /// </summary>
        public Response Clear(ClearRequest request)
        {
            TelevisionHub.Clear(request);
            TimingScoringFeedHub?.Clear(request);
            return new Response();
        }

        /// <summary>
        /// The warmup group number is copied straight from the request; the session is needed only
        /// to load the segment for its result system code.
        /// </summary>
        public Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);
                    var presentWarmupGroupRequest = new ShowWarmupGroupRequest
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television),
                        WarmupGroupNumber = request.WarmupGroupNumber
                    };
                    TelevisionHub.ShowWarmupGroup(presentWarmupGroupRequest);
                    TimingScoringFeedHub?.ShowWarmupGroupTelevision(presentWarmupGroupRequest);
                    // Rolled back because the method only reads, so nothing from this session is
                    // written to the database.
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        public Response PresentAutomaticScreens(PresentAutomaticScreenRequest presentAutomaticScreenRequest)
        {
            var showAutomaticScreenRequest = new ShowAutomaticScreenRequest();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(presentAutomaticScreenRequest.SegmentId);
                    showAutomaticScreenRequest.Screen = presentAutomaticScreenRequest.Screen;
                    showAutomaticScreenRequest.ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television);
                    TelevisionHub.ShowAutomaticScreen(showAutomaticScreenRequest);
                    TimingScoringFeedHub?.ShowAutomaticScreenTelevision(showAutomaticScreenRequest);
                    transaction.Rollback();
                }
            }


            return new Response();
        }

        /// <summary>
        /// Sends the accreditation id of the athlete behind the given competitor result. Which
        /// accreditation table is used depends on the category type.
        /// </summary>
        public Response PresentIndividualAthlete(PresentIndividualAthleteRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Stays empty when the category type is none of the four cases below or the
                    // competitor is not of the expected kind.
                    var personIdentifier = string.Empty;
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);
                    var competitorResult = session.Get<CompetitorResult>(request.CompetitorIdentifier);
                    // The switch below casts this value. It comes from calling
                    // GetParticipatingCompetitor on the entry's competitor with the segment and
                    // the result's own competitor.
                    var competitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);
                    DomainModel.Competition.Category category = segment.ParentCategory;
                    DomainModel.Competition.CompetitionSetting competitionSetting = category.ParentEvent.CompetitionSetting;

                    // Men and Ladies read person accreditations, and Pairs and IceDance read
                    // couple accreditations. Example: a Ladies segment whose competitor is a
                    // Single with a person sends that person's AccreditationId. If the cast yields
                    // null, the identifier stays empty.
                    switch (category.Type)
                    {
                        case DomainModel.Competition.Category.Types.Men:
                        case DomainModel.Competition.Category.Types.Ladies:
                            var single = (competitor as DomainModel.Athletes.Single)?.Person;
                            if (single != null)
                            {
                                // The ?. sends null instead of throwing when the indexer returns
                                // no accreditation.
                                personIdentifier = competitionSetting.PersonAccreditations[single]?.AccreditationId;
                            }
                            break;
                        case DomainModel.Competition.Category.Types.Pairs:
                        case DomainModel.Competition.Category.Types.IceDance:
                            var couple = competitor as Couple;
                            if (couple != null)
                            {
                                personIdentifier = competitionSetting.CoupleAccreditations[couple]?.AccreditationId;
                            }
                            break;
                    }
                    var showIndividualAthletesRequest = new ShowIndividualAthletesRequest
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television),
                        PersonIdentifier = personIdentifier
                    };
                    TelevisionHub.ShowIndividualAthlete(showIndividualAthletesRequest);
                    TimingScoringFeedHub?.ShowIndividualAthleteTelevision(showIndividualAthletesRequest);
                    transaction.Rollback();
                }
            }
            
            return new Response();
        }

        /// <summary>
        /// Looks up the official by PersonIdentifier and sends that person's accreditation id from
        /// the event's competition setting.
        /// </summary>
        public Response PresentIndividualOfficials(PresentIndividualOfficialsRequest presentIndividualOfficialsRequest)
        {
            var showIndividualJudgesRequest = new ShowIndividualJudgesRequest();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {

                    var segment = session.Get<DomainModel.Competition.Segment>(presentIndividualOfficialsRequest.SegmentId);
                    var person = session.Get<Person>(presentIndividualOfficialsRequest.PersonIdentifier);
                    showIndividualJudgesRequest.ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television);
                    var personAccreditations = segment.ParentCategory.ParentEvent.CompetitionSetting.PersonAccreditations;
                    var accreditationId = personAccreditations[person];
                    showIndividualJudgesRequest.AccreditationIdentifier = accreditationId.AccreditationId;
                    TelevisionHub.ShowIndividualJudges(showIndividualJudgesRequest);
                    TimingScoringFeedHub?.ShowIndividualJudgesTelevision(showIndividualJudgesRequest);
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        /// <summary>
        /// Shows the requested screen, tagged with the accreditation of the competitor
        /// RunSegmentCache reports as current.
        /// </summary>
        public Response PresentResult(PresentResultRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);

                    var actualCompetitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
                    // The cached id is matched only among this segment's results. When it is
                    // absent, AccrediationId is sent as null.
                    var actualCompetitorResult = segment.CompetitorResults.FirstOrDefault(x => x.Id == actualCompetitorResultId);
                    var showAutomaticScreenRequest = new ShowAutomaticScreenRequest
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television),
                        Screen = request.Screen,
                        AccrediationId = actualCompetitorResult?.Entry.Competitor.GetAccreditation(actualCompetitorResult.ParentSegment.ParentCategory.ParentEvent)?.AccreditationId
                    };
                    TelevisionHub.ShowAutomaticScreen(showAutomaticScreenRequest);
                    TimingScoringFeedHub?.ShowAutomaticScreenTelevision(showAutomaticScreenRequest);
                    transaction.Rollback();
                }
            }
            // Only the intermediate results screen raises IntermediateResultSent, and only after
            // the session has been closed.
            if (request.Screen == Screen.IntermediateResults)
            {
                _eventAggregator.GetEvent<IntermediateResultSent>().Publish(true);
            }
            return new Response();
        }

        /// <summary>
        /// Sends only to TelevisionHub; no timing feed call is made for team results. Screen and
        /// WithHighlight are copied from the request.
        /// </summary>
        public Response PresentTeamResult(PresentResultTeamRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);
                    var showResultTeamRequest = new ShowResultTeamRequest()
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television),
                        Screen = request.Screen,
                        WithHighlight = request.WithHighlight
                    };
                    TelevisionHub.ShowIntermediateResultTeam(showResultTeamRequest);
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        /// <summary>
        /// The outgoing request carries only the result system code.
        /// </summary>
        public Response PresentTopXAthletes(PresentTopXRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);
                    var showTopXAthletesRequest = new ShowTopXAthletesRequest()
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television)
                    };
                    TelevisionHub.ShowTopXAthletes(showTopXAthletesRequest);
                    TimingScoringFeedHub?.ShowTopXAthletesTelevision(showTopXAthletesRequest);
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        /// <summary>
        /// PlaceToShow and ShowTeamMembers are copied from the request. ParticipantId goes through
        /// GetParticipantId, so a missing or non-positive CompetitorId sends an empty string.
        /// </summary>
        public Response PresentVictoryCeremony(PresentVictoryCeremonyRequest request)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(request.SegmentId);
                    var showVictoryCeremonyRequest = new ShowVictoryCeremonyRequest
                    {
                        ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television),
                        PlaceToShow = request.PlaceToShow,
                        ShowTeamMembers = request.ShowTeamMembers,
                        ParticipantId = GetParticipantId(segment, request.CompetitorId)
                    };
                    TelevisionHub.ShowVictoryCeremony(showVictoryCeremonyRequest);
                    TimingScoringFeedHub?.ShowVictoryCeremonyTelevision(showVictoryCeremonyRequest);
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        /// <summary>
        /// Returns the first entry in the category whose competitor has this id, or null when none
        /// matches.
        /// </summary>
        private static DomainModel.Competition.Entry GetEntry(DomainModel.Competition.Category category, int competitorId)
        {
            return category.Entries.FirstOrDefault(entry => entry.Competitor.Id == competitorId);
        }

        /// <summary>
        /// Turns a competitor id into an accreditation id for the segment's event, returning
        /// string.Empty rather than null. Example: a null or 0 id returns empty at once. An id of
        /// 12 finds the entry, resolves its participating competitor and returns its
        /// AccreditationId, or empty if either step yields null.
        /// </summary>
        private static string GetParticipantId(DomainModel.Competition.Segment segment, int? competitorId)
        {
            if (!competitorId.HasValue || competitorId.Value <= 0 || segment == null)
            {
                return string.Empty;
            }

            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var entry = GetEntry(segment.ParentCategory, competitorId.Value);
            return entry.Competitor.GetParticipatingCompetitor(segment, entry.Competitor)?.GetAccreditation(competitionSetting)?.AccreditationId ?? string.Empty;
        }

        /// <summary>
        /// The request is not read. The segment change is re-sent for the segment id currently held
        /// in RunSegmentCache.
        /// </summary>
        public Response ResendInitDataToTelevision(Request request)
        {
            var segmentId = RunSegmentCache.GetSegmentId();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<DomainModel.Competition.Segment>(segmentId);
                    // An id that is not found throws SegmentNotFoundException before anything is
                    // sent, and the using blocks still dispose the transaction and session.
                    if (segment == null)
                    {
                        throw new MelbeVex.Infrastructure.Exception.SegmentNotFoundException();
                    }
                    SendSegmentChanged(segment);
                    transaction.Rollback();
                }
            }
            return new Response();
        }

        /// <summary>
        /// Each connect is logged at Info level.
        /// </summary>
        public override Task OnConnectedAsync()
        {
            LoggingWrapper.Info(this.GetLogMessage(ConnectionStatus.Connected, null));
            return base.OnConnectedAsync();
        }

        /// <summary>
        /// Disconnects are logged as warnings with the exception, which SignalR passes as null for
        /// a normal close.
        /// </summary>
        public override Task OnDisconnectedAsync(System.Exception exception)
        {
            LoggingWrapper.Warn(this.GetLogMessage(ConnectionStatus.Disconnected, exception));
            return base.OnDisconnectedAsync(exception);
        }

        /// <summary>
        /// Sends to the timing feed before the television, the reverse of the order used by the
        /// Present methods. Only the result system code is included.
        /// </summary>
        private void SendSegmentChanged(DomainModel.Competition.Segment segment)
        {
            var showResultTeamRequest = new SegmentChangeRequest { ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Television) };
            TimingScoringFeedHub?.SegmentChangeTelevision(showResultTeamRequest);
            TelevisionHub.SegmentChange(showResultTeamRequest);
        }
    }
}
