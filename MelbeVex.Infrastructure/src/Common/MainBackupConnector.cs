using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using ExpertLegacy = ServiceContracts.ExpertLegacy;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.MainBackup;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using Prism.Events;
using ConnectionTypeDto = ServiceContracts.Publisher.ConnectionTypeDto;

namespace MelbeVex.Infrastructure.Common;

public class MainBackupConnector : IMainBackupConnector
{
    private const string BACKUP_NAME = "Backup";
    /// <summary>
    /// Proxies of the current ServiceFactory keyed by hub name; cleared whenever that factory is
    /// discarded.
    /// </summary>
    private readonly ConcurrentDictionary<string, IHubProxy> _hubProxies = new();
    private readonly IConnectionSettingObtainer _connectionSettingObtainer;
    private readonly IEventAggregator _eventAggregator;
    private readonly IConnectionHandling _connectionHandling;
    private ServiceFactory _serviceFactory;
    /// <summary>
    /// False until a MainBackupChanged event arrives, so before that ConnectBackup only disconnects
    /// and SendBackupBackend sends nothing.
    /// </summary>
    private bool _isMain;
    /// <summary>
    /// The single Backup entry shared with IConnectionHandling; its Ip, Port and Connected values
    /// are changed in place and sent again.
    /// </summary>
    private readonly ConnectionResponse _connectionResponse;
    private readonly bool _isFeatureEnabled;
    /// <summary>
    /// Last message traced, kept to suppress consecutive repeats.
    /// </summary>
    private string _currentLogEntry = string.Empty;
    private readonly ILoggerProvider _loggerProvider;

    public ILoggingWrapper LoggingWrapper { get; set; }

    public MainBackupConnector(ILoggerProvider loggerProvider,
        IEventAggregator eventAggregator,
        IConnectionSettingObtainer connectionSettingObtainer,
        IPermissionManagement permissionManagement,
        IConnectionHandling connectionHandling)
    {
        _loggerProvider = loggerProvider;
        _isFeatureEnabled = permissionManagement.IsFeaturePurchased(PermissionForFeature.HotBackup);
        // Without the feature the constructor stops here, leaving the event aggregator, settings
        // obtainer and connection handling unset. The public methods and OnTryReconnectToBackup
        // check _isFeatureEnabled before touching them, and no subscriptions are made that could
        // reach the rest.
        if (!_isFeatureEnabled) return;

        _eventAggregator = eventAggregator;
        _eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnUpdateBackup);
        _eventAggregator.GetEvent<ConnectionSettingsChanged>().Subscribe(HandleConnectionSettingsChanged);
        _connectionSettingObtainer = connectionSettingObtainer;
        _connectionHandling = connectionHandling;
        _connectionResponse = new ConnectionResponse
        {
            ConnectionId = BACKUP_NAME,
            Name = BACKUP_NAME,
            Type = ConnectionTypeDto.SignalR,
            InternalIds = new List<string>(),
            Ips = new List<string>(),
            Ports = new List<string>()
        };
        // Registers the Backup entry with Connected still false and publishes a KeepAliveChanged
        // with IsAlive false.
        AddConnection(_connectionResponse);
    }

    /// <summary>
    /// Callers in this class run DisconnectBackup first, which disposes the previous factory and
    /// clears the proxy cache before a new factory is assigned here.
    /// </summary>
    public async Task ConnectBackup(string address, string port)
    {
        if (!_isFeatureEnabled) return;
        if (!_isMain)
        {
            await DisconnectBackup();
            return;
        }
        // Empty arguments fall back to the stored backup settings; if those are empty too,
        // OnTryReconnectToBackup disconnects and stops, otherwise it calls back here with them.
        if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(port))
        {
            await OnTryReconnectToBackup();
            return;
        }

        // Reflects the proxies cached so far, which is false right after a DisconnectBackup.
        _connectionResponse.Connected = !_hubProxies.IsEmpty;
        UpdateConnection(_connectionResponse);
        // A target resolving to loopback or to this machine would make the instance its own
        // backup, so nothing is connected.
        if (IsLocalIpAddress(address))
        {
            LoggingWrapper.Info($"Backup connection to itself has no sense ({address}:{port}");
            return;
        }
        if (!int.TryParse(port, out var portAsInt))
        {
            DoWriteLogForNewThings("Port has not the correct Format");
            return;
        }

        var uriBuilder = new UriBuilder("http", address, portAsInt);
        _serviceFactory = new ServiceFactory(_loggerProvider, uriBuilder.Uri.AbsoluteUri, "Backend", BACKUP_NAME, true);
        // Subscribed here and removed in DisconnectBackup before disposal, so a disposed factory's
        // last state change does not reach this class.
        _serviceFactory.CombinedConnectionStateChanged += CombinedConnectionStateChanged;

        var hubNames = _serviceFactory.GetAvailableHubNames();
        foreach (var hubName in hubNames)
        {
            // Only hub names not yet cached get a proxy, so an existing entry keeps its proxy.
            if (!_hubProxies.ContainsKey(hubName))
            {
                var hubProxy = _serviceFactory.GetOrCreate(hubName);
                _hubProxies.TryAdd(hubName, hubProxy);
            }
        }
    }

    /// <summary>
    /// Proceeds only with the feature on, a factory and at least one proxy present, the named hub
    /// not known to be disconnected, and this instance main; a hub name absent from the cache
    /// passes these checks and invokes nothing.
    /// </summary>
    public async Task SendBackupBackend(string hubName, string methodDescription, object argument)
    {
        if (!_isFeatureEnabled)
        {
            DoWriteLogForNewThings("Hot backup feature is not active");
            return;
        }

        if (_serviceFactory == null || _hubProxies.IsEmpty || (_hubProxies.TryGetValue(hubName, out var connectedHubProxy) && !connectedHubProxy.IsConnected))
        {
            DoWriteLogForNewThings("Not connected to backup backend");
            return;
        }

        if (!_isMain)
        {
            DoWriteLogForNewThings("It is not main, it will not send any to backup connection");
            return;
        }

        if (_hubProxies.ContainsKey(hubName))
        {
            // A null argument invokes the method with no parameters rather than passing null.
            if (argument == null)
            {
                await _hubProxies[hubName].Invoke(methodDescription);
            }
            else
            {
                await _hubProxies[hubName].Invoke(methodDescription, argument);
            }
        }

        DoWriteLogForNewThings($"Send to backup -> Hub: {hubName} Method:{methodDescription}({argument})");
    }

    /// <summary>
    /// Returns true if any resolved address of host is loopback or belongs to this machine; any
    /// resolution failure yields false.
    /// </summary>
    private static bool IsLocalIpAddress(string host)
    {
        try
        {
            IPAddress[] hostIPs = Dns.GetHostAddresses(host);
            IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());

            foreach (IPAddress hostIP in hostIPs)
            {
                if (IPAddress.IsLoopback(hostIP))
                {
                    return true;
                }
                else if (localIPs.Contains(hostIP))
                {
                    return true;
                }
            }
        }
        catch { }

        return false;
    }

    /// <summary>
    /// Runs as an event callback, so it is async void with a catch-all to keep exceptions from
    /// escaping; only Backup settings changes trigger a reconnect.
    /// </summary>
    private async void HandleConnectionSettingsChanged(ConnectionType connectionType)
    {
        try
        {
            if (connectionType != ConnectionType.Backup)
                return;

            await OnTryReconnectToBackup();
        }
        catch { }
    }

    private void CombinedConnectionStateChanged(object sender, EventArgs e)
    {
        // Connecting counts as connected, so a factory that is reconnecting does not start another
        // reconnect; on the main instance a lost connection starts a fire-and-forget reconnect
        // that replaces this factory.
        var isConnected = sender is ServiceFactory { CombinedState: HubConnectionState.Connected or HubConnectionState.Connecting };
        if (_isMain)
        {
            if (isConnected)
            {
                // It is connected !
                _connectionResponse.Connected = true;
                UpdateConnection(_connectionResponse);
            }
            else
            {
                // It is not connected, try doing reconnect
                _ = OnTryReconnectToBackup();
            }
        }
        else
        {
            DoWriteLogForNewThings("Current backup connection state: " + (isConnected ? "connected" : "disconnected"));
        }
    }

    private void UpdateConnection(ConnectionResponse connectionResponse)
    {
        // Registers the internal id, updates the entry and sends a keep-alive so the new Connected
        // state is published.
        _connectionHandling.AddInternalId(connectionResponse.Name, connectionResponse.InternalId, connectionResponse.Ip, connectionResponse.Port);
        _connectionHandling.AddOrUpdate(connectionResponse);
        _connectionHandling.SendKeepAlive();
    }

    private void AddConnection(ConnectionResponse connectionResponse)
    {
        _connectionHandling.AddOrUpdate(connectionResponse);
        UpdateKeepAlive(connectionResponse);
    }

    private void UpdateKeepAlive(ConnectionResponse connectionResponse)
    {
        _eventAggregator.GetEvent<KeepAliveChanged>().Publish(new KeepAliveStatus
        {
            ConnectionId = BACKUP_NAME,
            IsAlive = connectionResponse.Connected
        });
    }

    private async Task OnTryReconnectToBackup()
    {
        if (!_isFeatureEnabled)
        {
            return;
        }

        // The obtainer picks settings by SettingName, so it must be set before
        // GetConnectionSettings.
        _connectionSettingObtainer.SettingName = BACKUP_NAME;
        var connectionInformation = _connectionSettingObtainer.GetConnectionSettings();
        _connectionResponse.Ip = connectionInformation.Address;
        _connectionResponse.Port = connectionInformation.Port;
        if (string.IsNullOrEmpty(connectionInformation.Address) || string.IsNullOrEmpty(connectionInformation.Port))
        {
            await DisconnectBackup();
            var connectionResponse = new ConnectionResponse
            {
                Name = BACKUP_NAME,
                ConnectionId = BACKUP_NAME
            };
            // Removes the Backup entry registered in the constructor; it only comes back through
            // UpdateConnection on a later connect.
            _connectionHandling.RemoveConnection(connectionResponse);
            DoWriteLogForNewThings("Connection to backup deactivated because of empty address/port, if you rewrite, it will retry after 10 seconds to connect");
            return;
        }

        // Awaiting ContinueWith with an async lambda waits only until the lambda hands back its
        // inner task, so ConnectBackup may still be running when this method returns.
        await DisconnectBackup().ContinueWith(async _ => { await ConnectBackup(connectionInformation.Address, connectionInformation.Port); });
    }

    /// <summary>
    /// Records the role and refreshes the entry's Ip and Port from stored settings. It then
    /// reconnects as main or only disconnects as backup, awaiting neither.
    /// </summary>
    private void OnUpdateBackup(bool isMain)
    {
        _isMain = isMain;
        _connectionSettingObtainer.SettingName = BACKUP_NAME;
        var connectionInformation = _connectionSettingObtainer.GetConnectionSettings();
        _connectionResponse.Ip = connectionInformation.Address;
        _connectionResponse.Port = connectionInformation.Port;
        if (_isMain)
        {
            _ = DisconnectBackup().ContinueWith(async _ =>
            {
                try
                {
                    await ConnectBackup(connectionInformation.Address, connectionInformation.Port);
                }
                catch { }
            });
        }
        else
        {
            // ignore this connection
            _ = DisconnectBackup();
        }
    }

    private async Task DisconnectBackup()
    {
        _hubProxies.Clear();
        // Interlocked.Exchange gives the factory to exactly one caller, so concurrent disconnects
        // dispose it once and later sends see null.
        var serviceFactory = Interlocked.Exchange(ref _serviceFactory, null);
        if (serviceFactory != null)
        {
            serviceFactory.CombinedConnectionStateChanged -= CombinedConnectionStateChanged;
            await serviceFactory.DisposeAsync();
        }
    }

    /// <summary>
    /// Traces only a message that differs from the previous one, so alternating messages are each
    /// logged; the hash code prefix tells instances apart.
    /// </summary>
    private void DoWriteLogForNewThings(string logEntry)
    {
        if (_currentLogEntry.Equals(logEntry))
        {
            return;
        }

        LoggingWrapper.TraceMessage(GetHashCode() + ":" + logEntry);
        _currentLogEntry = logEntry;
    }
}
