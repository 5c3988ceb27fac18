/*
 * Broadcasts television commands to every connected client, gated on hot backup. Each public
 * method checks CanExecute, sends the request to all clients through the injected hub context and
 * then logs it. When the check fails, the call returns without sending or logging. CanExecute
 * needs both the HotBackup feature, read once in the constructor, and main mode, which changes
 * only through MainBackupChanged events. Those events are subscribed to only when the feature is
 * purchased.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Television
{
    /// <summary>
    /// Implements its own client contract, so TelevisionControlHub can call these methods directly
    /// on the singleton instance.
    /// </summary>
    [AuthorizeClients(Clients = "ReadAccess")]
    public class TelevisionHub : Hub<ITelevisionHub>, ITelevisionHub
    {
        /// <summary>
        /// Broadcasts go through this context rather than the hub's own Clients, because these
        /// methods are called by other server code rather than by SignalR during a client
        /// invocation.
        /// </summary>
        private readonly IHubContext<TelevisionHub, ITelevisionHub> _hubContext;
        /// <summary>
        /// Fixed at construction; the feature check is not repeated later.
        /// </summary>
        private readonly bool _isFeatureEnabled;
        /// <summary>
        /// Defaults to false, so nothing is broadcast until a MainBackupChanged event reports main
        /// mode.
        /// </summary>
        private bool _isMainMode;

        public ILoggingWrapper LoggingWrapper { get; set; }

        public TelevisionHub(IEventAggregator eventAggregator, IPermissionManagement permissionManagement, IHubContext<TelevisionHub, ITelevisionHub> hubContext)
        {
            _hubContext = hubContext;
            _isFeatureEnabled = permissionManagement.IsFeaturePurchased(PermissionForFeature.HotBackup);
            // Without the feature, no subscription is made, _isMainMode stays false and every
            // command is dropped.
            if (_isFeatureEnabled)
            {
                eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
            }
        }

        public async Task Clear(ClearRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            // The log entry is written only after the broadcast completes; a send that throws is
            // not logged.
            await GetHubContext().Clients.All.Clear(request);
            LoggingWrapper.Info($"Television: Clear ({request.Clear})");
        }

        public async Task SegmentChange(SegmentChangeRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.SegmentChange(request);
            LoggingWrapper.Info($"Television: SegmentChange");
        }

        public async Task ShowAutomaticScreen(ShowAutomaticScreenRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowAutomaticScreen(request);
            LoggingWrapper.Info($"Television: ShowAutomaticScreen {request.Screen}");
        }

        public async Task ShowIndividualAthlete(ShowIndividualAthletesRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowIndividualAthlete(request);
            LoggingWrapper.Info($"Television: ShowIndividualAthlete: {request.PersonIdentifier}");
        }

        public async Task ShowIndividualJudges(ShowIndividualJudgesRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowIndividualJudges(request);
            LoggingWrapper.Info($"Television: ShowIndividualJudges");
        }

        /// <summary>
        /// Same gate as the other methods; the log records the screen and the highlight flag.
        /// </summary>
        public async Task ShowIntermediateResultTeam(ShowResultTeamRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowIntermediateResultTeam(request);
            LoggingWrapper.Info($"Television: ShowIntermediateResultTeam {request.Screen} with highlight {request.WithHighlight}");
        }

        /// <summary>
        /// Same gate; the log records the request's AccrediationId.
        /// </summary>
        public async Task ShowPresentSkaterScreen(ShowPresentSkaterRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowPresentSkaterScreen(request);
            LoggingWrapper.Info($"Television: Present Skater {request.AccrediationId}");
        }

        /// <summary>
        /// Same gate; the log records the request's AccrediationId.
        /// </summary>
        public async Task ShowResultSkaterScreen(ShowResultsSkaterRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowResultSkaterScreen(request);
            LoggingWrapper.Info($"Television: Show Results {request.AccrediationId}");
        }

        public async Task ShowTopXAthletes(ShowTopXAthletesRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowTopXAthletes(request);
            LoggingWrapper.Info($"Television: ShowTopXAthletes");
        }

        public async Task ShowVictoryCeremony(ShowVictoryCeremonyRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowVictoryCeremony(request);
            LoggingWrapper.Info($"Television: ShowVictoryCeremony {request.PlaceToShow}");
        }

        public async Task ShowWarmupGroup(ShowWarmupGroupRequest request)
        {
            if (!CanExecute())
            {
                return;
            }
            await GetHubContext().Clients.All.ShowWarmupGroup(request);
            LoggingWrapper.Info($"Television: ShowWarmupGroup {request.WarmupGroupNumber}");
        }

        /// <summary>
        /// Example: feature purchased but the last event reported false, so this returns false and
        /// every broadcast is skipped.
        /// </summary>
        private bool CanExecute()
        {
            return _isFeatureEnabled && _isMainMode;
        }

        /// <summary>
        /// Single access point for the context that every broadcast uses.
        /// </summary>
        private IHubContext<TelevisionHub, ITelevisionHub> GetHubContext()
        {
            return _hubContext;
        }

        /// <summary>
        /// Runs on each MainBackupChanged publication; true enables broadcasting, as long as the
        /// feature is purchased.
        /// </summary>
        private void OnMainBackupChanged(bool isMainMode)
        {
            _isMainMode = isMainMode;
        }
    }
}
