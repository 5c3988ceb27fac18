/*
 * Creates and caches one SignalR hub proxy per hub name and reports their joint connection state.
 * Each named Get...Hub method passes its own name without the leading Get to GetOrCreate. Under a
 * lock on the hub dictionary, GetOrCreate builds a CoreHubProxyAdapter from the constructor
 * settings, subscribes to its state changes and starts it. Each state change recomputes
 * CombinedState and raises CombinedConnectionStateChanged only when that value differs from the
 * last one seen. DisposeAsync empties the cache and disposes each proxy; later calls then create
 * fresh ones.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ServiceContracts.SignalR
{
  public class ServiceFactory : IServiceFactory, IAsyncDisposable
  {
    #region Fields

    private const string CLIENT_SECRET = "{CLIENT-SECRET-PLACEHOLDER}";
    private readonly string _baseUrl;
    private readonly string _clientId;
    private readonly ILoggerProvider _loggerProvider;
    private readonly bool _isBackupConnection;
    private readonly string _connectionName;

    #endregion  // Fields

    /// <summary>
    /// Only stores the settings; no hub is created or started until a Get...Hub method or
    /// GetOrCreate is called.
    /// </summary>
    public ServiceFactory(ILoggerProvider loggerProvider, string baseUrl, string clientId, string connectionName, bool isBackupConnection)

    {
      this._loggerProvider = loggerProvider;
      this._baseUrl = baseUrl;
      this._clientId = clientId;
      this._connectionName = connectionName;
      this._isBackupConnection = isBackupConnection;
    }

    #region Standard Hub Interface implementaion

    /// <summary>
    /// Keyed by the hub name exactly as given, with the default case-sensitive comparer, so ClubHub
    /// and clubHub would be two entries; this dictionary also serves as the lock for all hub state.
    /// </summary>
    private readonly IDictionary<string, IHubProxy> _hubs = new Dictionary<string, IHubProxy>();
    /// <summary>
    /// Stays null until the first state change, so the first change always raises the event.
    /// </summary>
    private HubConnectionState? _lastCombinedState;

    /// <summary>
    /// Precedence: no hubs gives Disconnected, all Connected gives Connected, then any Connecting
    /// wins, then any Reconnecting, and otherwise Disconnected. For example, one Connected and one
    /// Reconnecting hub give Reconnecting, while one Connected and one Disconnected hub give
    /// Disconnected. The casts hold because GetOrCreate stores only CoreHubProxyAdapter instances.
    /// </summary>
    public HubConnectionState CombinedState
    {
      get
      {
        lock (_hubs)
        {
          if (!_hubs.Any())
          {
            return HubConnectionState.Disconnected;
          }
          if (_hubs.Values.Cast<CoreHubProxyAdapter>().All(v => v.ConnectionState == HubConnectionState.Connected))
          {
            return HubConnectionState.Connected;
          }
          if (_hubs.Values.Cast<CoreHubProxyAdapter>().Any(v => v.ConnectionState == HubConnectionState.Connecting))
          {
            return HubConnectionState.Connecting;
          }
          if (_hubs.Values.Cast<CoreHubProxyAdapter>().Any(v => v.ConnectionState == HubConnectionState.Reconnecting))
          {
            return HubConnectionState.Reconnecting;
          }

          return HubConnectionState.Disconnected;
        }
      }
    }
    /// <summary>
    /// Copies and clears the cache under the lock, then unsubscribes and awaits each disposal
    /// outside it, since await cannot run inside a lock; unsubscribing first keeps state changes
    /// during disposal from raising the combined event.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
      IHubProxy[] toDispose;
      lock (_hubs)
      {
        toDispose = _hubs.Values.ToArray();
        _hubs.Clear();
      }
      foreach (var hub in toDispose)
      {
        hub.ConnectionStateChanged -= Hub_ConnectionStateChanged;
        await hub.DisposeAsync().ConfigureAwait(false);
      }
    }
    public event EventHandler CombinedConnectionStateChanged;

    #region Interface Methods
    public IHubProxy GetAccreditationHub() => GetOrCreateFromMethodName();
    public IHubProxy GetAdditionalNamesHub() => GetOrCreateFromMethodName();
    /// <summary>
    /// Reflects over IServiceFactory, keeps the methods whose names contain Hub and are not
    /// excluded, and strips the first three characters: GetClubHub becomes ClubHub, the same name
    /// GetClubHub passes to GetOrCreate.
    /// </summary>
    public IList<string> GetAvailableHubNames()
    {
      IList<string> invalidMethodsOrHubs = new List<string>
      {
        "GetOrCreate",  // This method accepts argument, and so does not generate an auto-creation method
        "GetAvailableHubNames", // This method is not a generating method
        "GetSkatingArchiveHub" // Not implemented
      };
      return typeof(IServiceFactory)
        .GetMethods()
        .Where(m => m.Name.Contains("Hub") && !invalidMethodsOrHubs.Contains(m.Name))
        .Select(m => m.Name.Substring(3))
        .ToArray();
    }
    // ReSharper disable once InconsistentNaming
    public IHubProxy GetBackupConfigurationHub() => GetOrCreateFromMethodName();
    public IHubProxy GetClubHub() => GetOrCreateFromMethodName();
    public IHubProxy GetCoachesHub() => GetOrCreateFromMethodName();
    public IHubProxy GetCompetitionHub() => GetOrCreateFromMethodName();
    public IHubProxy GetCompetitionOnlyHub() => GetOrCreateFromMethodName();
    public IHubProxy GetCoupleHub() => GetOrCreateFromMethodName();
    public IHubProxy GetCsvHub() => GetOrCreateFromMethodName();
    public IHubProxy GetDatabaseHub() => GetOrCreateFromMethodName();
    public IHubProxy GetExpertLegacyHub() => GetOrCreateFromMethodName();
    public IHubProxy GetHovtpHub() => GetOrCreateFromMethodName();
    public IHubProxy GetIsuCalcFsLegacyHub() => GetOrCreateFromMethodName();
    public IHubProxy GetJudgesInputHub() => GetOrCreateFromMethodName();
    public IHubProxy GetLedHub() => GetOrCreateFromMethodName();
    public IHubProxy GetLiveHub() => GetOrCreateFromMethodName();
    public IHubProxy GetOdfExportHub() => GetOrCreateFromMethodName();
    public IHubProxy GetOdfHub() => GetOrCreateFromMethodName();
    public IHubProxy GetOdfImportHub() => GetOrCreateFromMethodName();
    public IHubProxy GetOlympicBroadcastServiceHub() => GetOrCreateFromMethodName();
    /// <summary>
    /// Under the lock, a missing name gets a new adapter that is stored, subscribed and started
    /// before return, so concurrent callers asking for one name share a single adapter; subscribing
    /// before Start lets state changes during startup reach the handler.
    /// </summary>
    public IHubProxy GetOrCreate(string hubName)
    {
      lock (_hubs)
      {
        if (!_hubs.ContainsKey(hubName))
        {
          var hub = new CoreHubProxyAdapter(_loggerProvider, _baseUrl, hubName, _clientId, CLIENT_SECRET, _connectionName, _isBackupConnection);
          _hubs[hubName] = hub;
          _hubs[hubName].ConnectionStateChanged += Hub_ConnectionStateChanged;
          hub.Start();
        }
        return _hubs[hubName];
      }
    }
    public IHubProxy GetOsisHub() => GetOrCreateFromMethodName();
    public IHubProxy GetParameterHub() => GetOrCreateFromMethodName();
    public IHubProxy GetPeopleHub() => GetOrCreateFromMethodName();
    public IHubProxy GetPerformanceDetailsHub() => GetOrCreateFromMethodName();
    public IHubProxy GetPrintHub() => GetOrCreateFromMethodName();
    public IHubProxy GetResultClearerHub() => GetOrCreateFromMethodName();
    public IHubProxy GetRunSegmentHub() => GetOrCreateFromMethodName();
    public IHubProxy GetScoreBoardControlHub() => GetOrCreateFromMethodName();
    public IHubProxy GetScoreBoardSettingsHub() => GetOrCreateFromMethodName();
    public IHubProxy GetScoringInterfaceHub() => GetOrCreateFromMethodName();
    public IHubProxy GetSegmentHub() => GetOrCreateFromMethodName();
    public IHubProxy GetSettingsHub() => GetOrCreateFromMethodName();
    public IHubProxy GetSkatingArchiveHub() => GetOrCreateFromMethodName();
    public IHubProxy GetStatisticHub() => GetOrCreateFromMethodName();
    public IHubProxy GetSynchronizedTeamHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTeamHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTechnicalPanelHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTelevisionControlHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTextOutputHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTimeScheduleHub() => GetOrCreateFromMethodName();
    public IHubProxy GetTimingScoringFeedHub() => GetOrCreateFromMethodName();
    public IHubProxy GetUniversityNamesHub() => GetOrCreateFromMethodName();
    public IHubProxy GetLanrotroHub() => GetOrCreateFromMethodName();
    public IHubProxy GetValidationHub() => GetOrCreateFromMethodName();
    public IHubProxy GetWebsiteHub() => GetOrCreateFromMethodName();

    /// <summary>
    /// Lowercases only the first character, so ClubHub becomes clubHub; null or empty input comes
    /// back unchanged. GetOrCreate does not apply it to its keys.
    /// </summary>
    public static string StandardizeHubName(string hubName)
    {
      if (string.IsNullOrEmpty(hubName)) return hubName;
      return char.ToLowerInvariant(hubName[0]) + hubName.Substring(1);
    }

    #endregion
    /// <summary>
    /// CallerMemberName supplies the calling method's name, so a call from GetClubHub becomes
    /// GetOrCreate("ClubHub").
    /// </summary>
    private IHubProxy GetOrCreateFromMethodName([CallerMemberName] string caller = null)
    {
      return GetOrCreate(caller.Substring(3));
    }
    /// <summary>
    /// Monitor locks are reentrant, so reading CombinedState here retakes the same lock without
    /// blocking. The compare and the store happen under the lock, so two concurrent changes cannot
    /// both raise for one transition; the event is raised after the lock is released, so handlers
    /// never run while holding it.
    /// </summary>
    private void Hub_ConnectionStateChanged(object sender, EventArgs e)
    {
      bool shouldRaise = false;
      lock (_hubs)
      {
        var newCombinedState = CombinedState;
        if (_lastCombinedState != newCombinedState)
        {
          _lastCombinedState = newCombinedState;
          shouldRaise = true;
        }
      }
      if (shouldRaise)
      {
        CombinedConnectionStateChanged?.Invoke(this, EventArgs.Empty);
      }
    }
    #endregion
  }
}
