/*
 * Relays live competition data to connected SignalR clients: scores, rankings, start lists, clock,
 * segment, schedule, keep-alive and main/backup state. Events from the Prism aggregator subscribed
 * in the constructor and calls from clients both end in the same Publish/relay methods, which
 * broadcast through the injected hub context. Updates flagged RefreshAnnouncerOnly skip
 * connections registered under the backend role, and PublishTime also depends on the main/backup
 * flag set by MainBackupChanged. Connects and disconnects keep IConnectionHandling's role registry
 * current; announcer connections are paired, and only every second one is registered. Dispose
 * releases the aggregator subscriptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Scoreboard;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts.Events.Segments;
using ServiceContracts.MainBackup;
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.LiveScores;
using Prism.Events;
using ServiceContracts.RunPerformance;

namespace MelbeVex.RunSegment
{
    /// <summary>
    /// The class admits ReadAccess clients; ResendDataToAnnouncer and ResendDataToClock carry their
    /// own AuthorizeClients lists of UI and Announcer clients.
    /// </summary>
    [AuthorizeClients(Clients = ClientType.ReadAccess)]
    public class LiveHub : Hub<ILive>, ILive
    {
        /// <summary>
        /// These role names are compared with ConnectionResponse.ConnectionId in the connect and
        /// disconnect handlers and passed to GetInternalIds to find the internal ids of one role.
        /// </summary>
        private const string ANNOUNCER = "Announcer";
        private const string BACKEND = "Backend";
        private const string SCOREBOARD = "Scoreboard";
        private const string TELEVISION = "TV";
        private const string BACKUP = "Backup";

        private readonly IClockManager _clockManager;
        private readonly IConnectionHandling _connectionHandling;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// All broadcasts go through this context rather than the hub's Clients property, because
        /// the aggregator handlers run outside any client call.
        /// </summary>
        private readonly IHubContext<LiveHub, ILive> _hubContext;
        /// <summary>
        /// Holds announcer internal ids in pairs: the first id of a pair maps to the empty string
        /// until its partner connects, then each id maps to the other. It is used through
        /// IDictionary, whose Add throws on a duplicate key, hence the ContainsKey guards before
        /// each Add.
        /// </summary>
        private readonly IDictionary<string, string> _tempAnnouncerInternalIds;
        private readonly List<SubscriptionToken> _subscriptions = [];
        /// <summary>
        /// Stays false until a MainBackupChanged event sets it; PublishTime chooses its recipients
        /// by this flag.
        /// </summary>
        private bool _isMainMode;
        /// <summary>
        /// Internal id of an announcer connection still waiting for its partner; null or empty
        /// means the next announcer connect starts a new pair.
        /// </summary>
        private String _tempAnnouncerInternalId;

        public LiveHub(IEventAggregator eventAggregator, IClockManager clockManager, IConnectionHandling connectionHandling, IHubContext<LiveHub, ILive> hubContext)
        {
            _clockManager = clockManager;
            _eventAggregator = eventAggregator;
            _connectionHandling = connectionHandling;
            _hubContext = hubContext;
            _tempAnnouncerInternalIds = new ConcurrentDictionary<string, string>();

            // It's essential to keep a reference to the used subscription tokens, otherwise events will be "lost", after some minutes.
            // Reason for this is, that the global dateventaggregator uses weak references for its subscriptions.
            _subscriptions.Add(_eventAggregator.GetEvent<KeepAliveChanged>().Subscribe(status => { HandleKeepAliveChanged(status); }));
            _subscriptions.Add(_eventAggregator.GetEvent<MainBackupChanged>().Subscribe(b => { HandleMainBackupChanged(b); }));
            _subscriptions.Add(_eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(segment => { HandleSelectSegmentEvent(segment); }));
            _subscriptions.Add(_eventAggregator.GetEvent<ScoreboardScreenPublishEvent>().Subscribe(args => { HandleScoreboardScreenPublish(args); }));
            // ResendDataToAnnouncer publishes ResultChanged itself, so this hub also receives its
            // own events; only Official results lead to a broadcast here.
            _subscriptions.Add(_eventAggregator.GetEvent<ResultChanged>().Subscribe(information => { OnResultChanged(information); }));
            _subscriptions.Add(_eventAggregator.GetEvent<IntermediateResultSent>().Subscribe(b => { OnIntermediateResultSent(); }));
        }

        /// <summary>
        /// These are set by property injection after construction; HandleMainBackupChanged and
        /// UpdateConnection dereference BackupConfig, Mapper and RunSegmentCache without null
        /// checks.
        /// </summary>
        public IMainBackupConfigurationHub BackupConfig { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IMapper Mapper { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        public ISessionManager SessionManager { get; set; }

        public async Task ConnectionChanged(ConnectionResponse connection)
        {
            // The calling connection is left out, so a client reporting a connection change does
            // not get its own report back.
            await GetHubContext().Clients.AllExcept(Context.ConnectionId).ConnectionChanged(connection);
        }

        public async Task FirstScore()
        {
            await GetHubContext().Clients.All.FirstScore();
        }

        public async Task GetKeepAliveStatus(KeepAliveStatus status)
        {
            await GetHubContext().Clients.All.GetKeepAliveStatus(status);
        }

        public async Task IntermediateResult()
        {
            await GetHubContext().Clients.All.IntermediateResult();
        }

        public async Task MainBackup(GetBackupStateResponse response)
        {
            await GetHubContext().Clients.All.MainBackup(response);
        }

        public async Task PublishBonusChanges(BonusDetails response)
        {
            await GetHubContext().Clients.All.PublishBonusChanges(response);
        }

        public async Task PublishClockChanges(ClockDetails clockDetails)
        {
            await GetHubContext().Clients.All.PublishClockChanges(clockDetails);
        }

        public async Task PublishCurrentSkaterChanges(CurrentSkaterChanges response)
        {
            var hubContext = GetHubContext();
            // With RefreshAnnouncerOnly, every connection registered under the backend role is
            // excluded and all others still receive the update. For example, if
            // GetInternalIds(BACKEND) yields "a" and "b", the call becomes AllExcept("a", "b").
            // The four Publish methods below use the same pattern.
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishCurrentSkaterChanges(response);
            }
            else
            {
                await hubContext.Clients.All.PublishCurrentSkaterChanges(response);
            }
        }

        public async Task PublishDeductionChanges(DeductionDetails response)
        {
            await GetHubContext().Clients.All.PublishDeductionChanges(response);
        }

        public async Task PublishGivenScores(GivenScore response)
        {
            var hubContext = GetHubContext();
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishGivenScores(response);
            }
            else
            {
                await hubContext.Clients.All.PublishGivenScores(response);
            }
        }

        public async Task PublishRankingChanges(Ranking response)
        {
            var hubContext = GetHubContext();
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishRankingChanges(response);
            }
            else
            {
                await hubContext.Clients.All.PublishRankingChanges(response);
            }
        }

        public async Task PublishRankingTeamChanges(RankingTeam response)
        {
            var hubContext = GetHubContext();
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishRankingTeamChanges(response);
            }
            else
            {
                await hubContext.Clients.All.PublishRankingTeamChanges(response);
            }
        }

        public async Task PublishSegmentChanged(SegmentInfo segmentInfo)
        {
            await GetHubContext().Clients.All.PublishSegmentChanged(segmentInfo);
        }

        public async Task PublishShortenedStartListChanges(StartListChanges response)
        {
            await GetHubContext().Clients.All.PublishShortenedStartListChanges(response);
        }

        public async Task PublishStartListChanges(StartListChanges response)
        {
            var hubContext = GetHubContext();
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishStartListChanges(response);
            }
            else
            {
                await hubContext.Clients.All.PublishStartListChanges(response);
            }
        }

        public async Task PublishTechnicalPanelChanges(TechnicalPanelDetails response)
        {
            var hubContext = GetHubContext();
            if (response.RefreshAnnouncerOnly)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND);
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishTechnicalPanelChanges(response);
            }
            else
            {
                await hubContext.Clients.All.PublishTechnicalPanelChanges(response);
            }
        }

        public async Task PublishTime(TimeChange response)
        {
            var hubContext = GetHubContext();
            // In backup mode the Backup, Scoreboard and TV connections are excluded whatever
            // RefreshAnnouncerOnly says, so the backend and announcer connections still get the
            // time.
            if (!_isMainMode)
            {
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKUP).ToList();
                backendInternalIds.AddRange(_connectionHandling.GetInternalIds(SCOREBOARD));
                backendInternalIds.AddRange(_connectionHandling.GetInternalIds(TELEVISION));
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishTime(response);
            }
            else if (response.RefreshAnnouncerOnly)
            {
                // In main mode with an announcer-only refresh, the Backend, Scoreboard and TV
                // connections are excluded.
                var backendInternalIds = _connectionHandling.GetInternalIds(BACKEND).ToList();
                backendInternalIds.AddRange(_connectionHandling.GetInternalIds(SCOREBOARD));
                backendInternalIds.AddRange(_connectionHandling.GetInternalIds(TELEVISION));
                await hubContext.Clients.AllExcept(backendInternalIds.ToArray()).PublishTime(response);
            }
            else
            {
                // Only a main-mode update without RefreshAnnouncerOnly reaches every connection.
                await hubContext.Clients.All.PublishTime(response);
            }
        }

        /// <summary>
        /// Reads the current competitor result and segment ids from the cache and loads the
        /// segment. If it exists, the method re-sends the segment info, raises two ResultChanged
        /// events marked RefreshAnnouncerOnly (ranking, then technical panel input for the current
        /// skater), and asks the clock manager to resend. The Publish methods then keep these
        /// refreshes from the backend connections. A missing segment sends nothing.
        /// </summary>
        [AuthorizeClients(Clients = $"{ClientType.UI},{ClientType.Announcer}")]
        public async Task ResendDataToAnnouncer()
        {
            var currentSkaterId = RunSegmentCache.GetCurrentCompetitorResultId();
            var currentSegmentId = RunSegmentCache.GetSegmentId();
            using var session = SessionManager.GetSession();
            using var tx      = session.BeginTransaction();
            var segment = session.Get<Segment>(currentSegmentId);
            if (segment is not null)
            {
                await SendSegmentInfo(segment);
                _eventAggregator.GetEvent<ResultChanged>().Publish(new ResultInformation { Result = ResultType.RankingChanged, SegmentId = currentSegmentId, RefreshAnnouncerOnly = true });
                _eventAggregator.GetEvent<ResultChanged>().Publish(new ResultInformation { CompetitorResultId = currentSkaterId, Result = ResultType.TechnicalPanelInput, SegmentId = RunSegmentCache.GetSegmentId(), RefreshAnnouncerOnly = true });
                _clockManager.ResendToAnnouncer();
            }
            // The transaction only brackets the read and is always rolled back, whether or not the
            // segment was found, so nothing is written.
            await tx.RollbackAsync();
        }

        [AuthorizeClients(Clients = $"{ClientType.UI},{ClientType.Announcer}")]
        public Task ResendDataToClock()
        {
            // The clock manager is called synchronously, so the returned task is already complete.
            _clockManager.ResendToClock();
            return Task.CompletedTask;
        }

        public async Task ScheduleStatus(ScheduleStatusResponse scheduleStatusResponse)
        {
            await GetHubContext().Clients.All.ScheduleStatus(scheduleStatusResponse);
        }

        public async Task SegmentStatus(ServiceContracts.Publisher.SegmentStatus segmentStatus)
        {
            await GetHubContext().Clients.All.SegmentStatus(segmentStatus);
        }

        public override async Task OnConnectedAsync()
        {
            // Every connection is logged, but only the four roles below are registered; any other
            // role, including Backup, is only logged.
            LoggingWrapper.Info(this.GetLogMessage(ConnectionStatus.Connected));
            var connectionInformation = this.GetConnectionInformation();
            if (connectionInformation.ConnectionId.Equals(BACKEND) ||
                connectionInformation.ConnectionId.Equals(SCOREBOARD) ||
                connectionInformation.ConnectionId.Equals(TELEVISION) ||
                connectionInformation.ConnectionId.Equals(ANNOUNCER))
            {
                var connect = true;
                if (connectionInformation.ConnectionId.Equals(ANNOUNCER))
                {
                    // Pairing trace: announcer A connects with the temp id empty, so the temp id
                    // becomes A, the map gets A → "", and A is not registered. Announcer B
                    // connects next: the map gets A → B and B → A, the temp id is cleared, and B's
                    // information is registered. A third connect starts a new pair.
                    if (string.IsNullOrEmpty(_tempAnnouncerInternalId))
                    {
                        // first visit
                        connect = false;
                        _tempAnnouncerInternalId = connectionInformation.InternalId;
                        if (!_tempAnnouncerInternalIds.ContainsKey(_tempAnnouncerInternalId))
                        {
                            _tempAnnouncerInternalIds.Add(_tempAnnouncerInternalId, string.Empty);
                        }
                    }
                    else
                    {
                        // second visit (since third, fourth, etc)
                        _tempAnnouncerInternalIds[_tempAnnouncerInternalId] = connectionInformation.InternalId;
                        // Without this guard, Add throws if B's internal id is already a key from
                        // an earlier pair.
                        if (!_tempAnnouncerInternalIds.ContainsKey(connectionInformation.InternalId))
                        {
                            _tempAnnouncerInternalIds.Add(connectionInformation.InternalId, _tempAnnouncerInternalId);
                        }

                        _tempAnnouncerInternalId = string.Empty;
                    }
                }

                // Only the second connection of an announcer pair, and every backend, scoreboard
                // or TV connection, get here.
                if (connect)
                {
                    connectionInformation.Connected = true;
                    await UpdateConnection(connectionInformation);
                }
            }

            await base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // Every connection is removed from the registry, whether or not OnConnectedAsync
            // registered it.
            LoggingWrapper.Warn(this.GetLogMessage(ConnectionStatus.Disconnected, exception));
            var connectionInformation = this.GetConnectionInformation();
            connectionInformation.Connected = false;
            _connectionHandling.RemoveConnection(connectionInformation);
            if (connectionInformation.ConnectionId.Equals(ANNOUNCER))
            {
                // The partner's registration goes with this one. If B disconnects and the map
                // holds B → A, the connection info is rewritten with InternalId A and removed, and
                // key A is dropped while key B stays. If A disconnects first with A → B, B's
                // registration and key B are removed.
                if (_tempAnnouncerInternalIds.TryGetValue(connectionInformation.InternalId, out var internalId))
                {
                    connectionInformation.InternalId = internalId;
                    _connectionHandling.RemoveConnection(connectionInformation);
                    _tempAnnouncerInternalIds.Remove(internalId);
                }
            }
            return base.OnDisconnectedAsync(exception);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the tokens unsubscribes the handlers, so the aggregator stops calling into
            // this instance.
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }
            _subscriptions.Clear();
            base.Dispose(disposing);
        }

        private IHubContext<LiveHub, ILive> GetHubContext()
        {
            return _hubContext;
        }

        private async Task HandleKeepAliveChanged(KeepAliveStatus status)
        {
            await GetKeepAliveStatus(status);
        }

        private async Task HandleMainBackupChanged(bool isMainMode)
        {
            // The flag is stored before the broadcast so that later PublishTime calls already use
            // the new mode; the broadcast state comes from BackupConfig, not from the flag.
            _isMainMode = isMainMode;
            await MainBackup(BackupConfig.GetBackupState(new GetBackupStateRequest()));
        }

        private async Task HandleScoreboardScreenPublish(ScoreboardScreenPublishEventArgs args)
        {
            var clockDetails = new ClockDetails();
            // ShowClock sets ShowClock to true; ClearClock and Clear set it to false. Any other
            // screen type publishes nothing.
            switch (args.Type)
            {
                case ScoreboardScreenType.ShowClock:
                    clockDetails.ShowClock = true;
                    await PublishClockChanges(clockDetails);
                    break;

                case ScoreboardScreenType.ClearClock:
                case ScoreboardScreenType.Clear:
                    clockDetails.ShowClock = false;
                    await PublishClockChanges(clockDetails);
                    break;
            }
        }

        private async Task HandleSelectSegmentEvent(Segment segment)
        {
            await SendSegmentInfo(segment);
        }

        private async Task OnIntermediateResultSent()
        {
            await IntermediateResult();
        }

        private async Task OnResultChanged(ResultInformation resultInformation)
        {
            // An official result marks the segment as not in use with a finished result; other
            // result types are ignored here.
            if (resultInformation.Result == ResultType.Official)
            {
                await ScheduleStatus(new ScheduleStatusResponse { SegmentId = resultInformation.SegmentId, Status = ScheduleStatusDto.NotInUse, ResultStatus = ResultStatusDto.Finished });
            }
        }

        private async Task SendSegmentInfo(Segment segment)
        {
            // A missing parent category or event leaves the category fields null and IsTeamEvent
            // false. The enum values are sent as their lowercased names.
            var segmentInfo = new SegmentInfo
            {
                CategoryType  = segment.ParentCategory?.Type.ToString().ToLower(),
                CategoryName  = segment.ParentCategory?.Name,
                SegmentType   = segment.SegmentType.ToString().ToLower(),
                SegmentName   = segment.Name,
                IsTeamEvent   = segment.ParentCategory?.ParentEvent?.IsTeamCompetition ?? false
            };
            await PublishSegmentChanged(segmentInfo);
        }

        private async Task UpdateConnection(ConnectionResponse connectionInformation)
        {
            // The order is: broadcast the backup state to every client, register the internal id
            // with name, IP and port, add or update the connection, send the last segment status
            // to the new connection only, then send keep-alive.
            await MainBackup(BackupConfig.GetBackupState(new GetBackupStateRequest()));
            _connectionHandling.AddInternalId(connectionInformation.Name, connectionInformation.InternalId, connectionInformation.Ip, connectionInformation.Port);
            _connectionHandling.AddOrUpdate(connectionInformation);
            // The cached last run state is mapped with AutoMapper into the contract status type.
            var segmentStatus = new ServiceContracts.Publisher.SegmentStatus { Status = Mapper.Map<RunSegmentStatus>(RunSegmentCache.LastState) };
            // This uses the hub's own Clients and Context, which are available because this runs
            // inside OnConnectedAsync for the connecting client.
            await Clients.Client(Context.ConnectionId).SegmentStatus(segmentStatus);
            _connectionHandling.SendKeepAlive();
        }
    }
}
