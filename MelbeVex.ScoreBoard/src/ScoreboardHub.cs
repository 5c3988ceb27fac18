/*
 * Broadcasts scoreboard display commands to every connected SignalR client, but only while main
 * mode is on. Main mode starts off and is switched by MainBackupChanged events from the Prism
 * event aggregator, which the constructor subscribes to. Until an event reports true, every
 * command is dropped silently. Each command forwards its request unchanged to all clients through
 * the injected hub context and then logs a line. Connects and disconnects are logged too.
 */
using System;
using System.Threading.Tasks;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.ScoreBoard;

[AuthorizeClients(Clients="ReadAccess")]
public class ScoreBoardHub : Hub<IScoreBoardHub>, IScoreBoardHub
{
    /// <summary>
    /// The hub context is used because it works outside a SignalR invocation, where the hub's own
    /// Clients property is not set.
    /// </summary>
    private readonly IHubContext<ScoreBoardHub, IScoreBoardHub> _hubContext;
    /// <summary>
    /// Starts false, so nothing is broadcast until a MainBackupChanged event reports main mode.
    /// </summary>
    private bool _isMainMode = false;

    public ScoreBoardHub(IEventAggregator eventAggregator, IHubContext<ScoreBoardHub, IScoreBoardHub> hubContext)
    {
        _hubContext = hubContext;
        // By default Prism holds this subscription weakly, so it stays active only while the hub
        // instance is kept alive, which its singleton registration ensures.
        eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
    }

    /// <summary>
    /// Must be assigned before any command or connection event, because every send and connection
    /// path logs through it.
    /// </summary>
    public ILoggingWrapper LoggingWrapper { get; set; }

    #region IScoreBoardHub ..............................................................
    
    public async Task Clear(ClearRequest request)
    {
        // When not in main mode the request is dropped with no send and no log entry. Every
        // command below follows the same guard, send, log order.
        if (!_isMainMode)
        {
            return;
        }

        // The log line is written only after the broadcast completes, so a failing send throws
        // before anything is logged.
        await GetHubContext().Clients.All.Clear(request);
        
        //Log Send message
        LoggingWrapper.Info($"Scoreboard: Clear ({request.Clear})");
    }

    public async Task RefreshScoreboardNames(ScoreboardNamesRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.RefreshScoreboardNames(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: RefreshScoreboardNames");
    }

    public async Task SegmentChange(SegmentChangeRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.SegmentChange(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: SegmentChange");
    }

    public async Task ShowAutomaticScreen(ShowAutomaticScreenRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowAutomaticScreen(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowAutomaticScreen " + request.Screen);
    }

    public async Task ShowClock(ShowClockRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowClock(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowClock " + request.IsVisible);
    }
    
    public async Task ShowIndividualAthlete(ShowIndividualAthletesRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowIndividualAthlete(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowIndividualAthlete: " + request.PersonIdentifier);
    }

    public async Task ShowIndividualJudges(ShowIndividualJudgesRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowIndividualJudges(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowIndividualJudges");      
    }
    
    public async Task ShowIntermediateResultTeam(ShowResultTeamRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowIntermediateResultTeam(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowIntermediateResultTeam " + request.Screen + " with highlight " + request.WithHighlight);
    }

    public async Task ShowPresentSkaterScreen(ShowPresentSkaterRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowPresentSkaterScreen(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: Present Skater " + request.AccrediationId);
    }

    public async Task ShowResultSkaterScreen(ShowResultsSkaterRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowResultSkaterScreen(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: Show Results " + request.AccrediationId);
    }

    public async Task ShowVictoryCeremony(ShowVictoryCeremonyRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowVictoryCeremony(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowVictoryCeremony " + request.PlaceToShow);
    }

    public async Task ShowWarmupGroup(ShowWarmupGroupRequest request)
    {
        if (!_isMainMode)
        {
            return;
        }

        await GetHubContext().Clients.All.ShowWarmupGroup(request);
        
        //Log Send message
        LoggingWrapper.Info("Scoreboard: ShowWarmupGroup " + request.WarmupGroupNumber);
    }

    #endregion

    #region Overrides of Hub

    public override Task OnConnectedAsync()
    {
        // Connects are logged as info and disconnects as warnings, both using text built from this
        // connection.
        LoggingWrapper.Info(this.GetLogMessage(ConnectionStatus.Connected));
        return base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        // SignalR passes a null exception for a normal close, and it is passed on unchanged.
        LoggingWrapper.Warn(this.GetLogMessage(ConnectionStatus.Disconnected, exception));
        return base.OnDisconnectedAsync(exception);
    }

    #endregion
    
    private IHubContext<ScoreBoardHub, IScoreBoardHub> GetHubContext()
    {
        return _hubContext;
    }
    
    private void OnMainBackupChanged(bool isMainMode)
    {
        // Runs on the publishing thread under Prism's default options and only stores the flag,
        // which the next command reads.
        _isMainMode = isMainMode;
    }
}
