/*
 * Wraps a SignalR Core client connection behind the IHubProxy interface. The constructor builds
 * the hub URL with client credentials in its query and sends a Name header. It configures logging
 * and Newtonsoft JSON with type names controlled by a custom binder, and sets up automatic
 * reconnection that never gives up. Start keeps trying until the connection is up, cancelled or
 * disposed. The connection's closed, reconnecting and reconnected events are forwarded as this
 * adapter's own events. A backup connection logs less and waits longer between attempts than a
 * primary one.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace ServiceContracts.SignalR
{
    internal class CoreHubProxyAdapter : IHubProxy
    {
        private readonly HubConnection _connection;
        private readonly ILogger _logger;
        /// <summary>
        /// Selects filtered warning-level logging and longer retry delays when true.
        /// </summary>
        private readonly bool _isBackupConnection;
        /// <summary>
        /// Set by DisposeAsync and checked by the start loop, so retries stop once the adapter is
        /// disposed.
        /// </summary>
        private bool _isDisposed;

        public HubConnectionState ConnectionState => _connection.State;

        public string HubName { get; }

        /// <summary>
        /// False in the Connecting and Reconnecting states as well as Disconnected.
        /// </summary>
        public bool IsConnected => ConnectionState == HubConnectionState.Connected;

        public event EventHandler ConnectionStateChanged;

        public CoreHubProxyAdapter(ILoggerProvider loggerProvider, string baseUrl, string hubName, string clientId, string clientSecret,
            string connectionName, bool isBackupConnection)
        {
            // Must be assigned before the connection is built, because the JSON binder created
            // below receives this logger.
            _logger = loggerProvider.CreateLogger("CoreHubProxyAdapter");
            _isBackupConnection = isBackupConnection;
            HubName = hubName;

            // The client identifier and secret travel as query parameters of the hub URL.
            var hubUrl = ConstructHubUrl(baseUrl, hubName, clientId, clientSecret);

            _connection = new HubConnectionBuilder()
                .WithUrl(hubUrl, options => { options.Headers.Add("Name", connectionName); })
                .ConfigureLogging(logging =>
                {
                    // Removes the default providers, so client logs reach only the provider added
                    // below.
                    logging.ClearProviders();

                    if (isBackupConnection)
                    {
                        // Backup connections drop messages containing any of these fragments and
                        // report only warnings and above.
                        logging.AddProvider(new FilteringLoggingProvider(loggerProvider, new List<string>
                        {
                            "Failed to find handler for",
                            "Failed to bind arguments received in invocation",
                            "Failed to start connection. Error getting negotiation response from"
                        }));

                        logging.SetMinimumLevel(LogLevel.Warning);
                    }
                    else
                    {
                        // Primary connections pass every message at Information level and above to
                        // the given provider.
                        logging.AddProvider(loggerProvider);
                        logging.SetMinimumLevel(LogLevel.Information);
                    }
                })
                .AddNewtonsoftJsonProtocol(o =>
                {
                    // Until this issue has been fixed: https://github.com/SignalR/SignalR/issues/1139 we have to retrieve the json serializer settings and change the type name handling
                    o.PayloadSerializerSettings.TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto;
                    // With Auto type name handling, type names are written into payloads and read
                    // back. This binder reduces outgoing types to service contract types and
                    // rejects incoming types outside its allowed set.
                    o.PayloadSerializerSettings.SerializationBinder = new ServiceContractsAssemblyBinder(_logger);
                })
                .WithAutomaticReconnect(new InfiniteRetryPolicy(isBackupConnection))
                .Build();

            // These handlers are detached again in DisposeAsync.
            _connection.Closed += ConnectionOnClosed;
            _connection.Reconnecting += Connection_Reconnecting;
            _connection.Reconnected += Connection_Reconnected;
        }

        /// <summary>
        /// Raises Reconnected before ConnectionStateChanged and ignores the new connection id
        /// passed in.
        /// </summary>
        private Task Connection_Reconnected(string arg)
        {
            Reconnected?.Invoke(this, EventArgs.Empty);
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Logs at warning level for both primary and backup connections.
        /// </summary>
        private Task Connection_Reconnecting(Exception arg)
        {
            Reconnecting?.Invoke(this, EventArgs.Empty);
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
            _logger.LogWarning($"Connection to '{HubName}' lost. Reconnecting... ");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only signals a state change; nothing here restarts the connection.
        /// </summary>
        private Task ConnectionOnClosed(Exception arg)
        {
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The flag is set first so a running start loop exits at its next check. Handlers are
        /// removed before disposal so closing the connection raises no events here. Any exception
        /// from disposal is swallowed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _isDisposed = true;
            _connection.Closed -= ConnectionOnClosed;
            _connection.Reconnecting -= Connection_Reconnecting;
            _connection.Reconnected -= Connection_Reconnected;
            try
            {
                await _connection.DisposeAsync().ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Waits for the server to complete the call, so errors raised by the hub come back as
        /// exceptions from this task.
        /// </summary>
        public async Task Invoke(string method, params object[] args)
        {
            await _connection.InvokeCoreAsync(method, args).ConfigureAwait(false);
        }

        public async Task<T> Invoke<T>(string method, params object[] args)
        {
            return await _connection.InvokeCoreAsync<T>(method, args).ConfigureAwait(false);
        }

        /// <summary>
        /// Disposing the returned object removes this handler registration.
        /// </summary>
        public IDisposable On(string eventName, Action handler)
        {
            return _connection.On(eventName, handler);
        }

        public IDisposable On<T>(string eventName, Action<T> handler)
        {
            return _connection.On(eventName, handler);
        }

        public event EventHandler Reconnected;

        public event EventHandler Reconnecting;

        /// <summary>
        /// Returns normally once connected, or when cancelled or disposed while a start attempt is
        /// running. Cancelling during a retry delay makes Task.Delay throw out of this method.
        /// </summary>
        public async Task Start(CancellationToken cancellationToken = default(CancellationToken))
        {
            await StartWithRetryAsync(_connection, cancellationToken);
        }

        private static string ConstructHubUrl(string baseUrl, string hubName, string clientId, string clientSecret)
        {
            var hubUrl = new UriBuilder(baseUrl)
            {
                Path = "signalr/" + ServiceFactory.StandardizeHubName(hubName)
            };
            // Parsing the existing query keeps its parameters; ToString URL-encodes the added
            // values.
            var queryParams = System.Web.HttpUtility.ParseQueryString(hubUrl.Query);
            queryParams["Client"] = clientId;
            queryParams["ClientSecret"] = clientSecret;
            hubUrl.Query = queryParams.ToString();
            return hubUrl.ToString();
        }

        /// <summary>
        /// Runs only while the connection is Disconnected, so it returns at once if a start or
        /// reconnect is already under way. The attempt counter appears in the logs. Delays are
        /// random whole milliseconds: 8000–15999 for a primary connection and 50000–59999 for a
        /// backup, because Next excludes its upper bound.
        /// </summary>
        private async Task StartWithRetryAsync(HubConnection hubConnection, CancellationToken cancellationToken = default)
        {
            var random = new Random();
            var attempt = 0;

            while (hubConnection.State == HubConnectionState.Disconnected && !cancellationToken.IsCancellationRequested && !_isDisposed)
            {
                try
                {
                    await hubConnection.StartAsync(cancellationToken);
                    ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
                    break;
                }
                catch (Exception e)
                {
                    // Failures caused by cancellation or disposal are neither logged nor retried;
                    // the loop condition then ends the loop.
                    if (!cancellationToken.IsCancellationRequested && !_isDisposed)
                    {
                        attempt++;
                        if (_isBackupConnection)
                        {
                            _logger.LogWarning(
                                $"Connect to '{HubName}' (on backup) failed for the {attempt} time ({e.Message}). Retrying... ");
                            await Task.Delay(random.Next(50000, 60000), cancellationToken);
                        }
                        else
                        {
                            _logger.LogError($"Connect to '{HubName}' failed for the {attempt} time ({e.Message}). Retrying... ");
                            await Task.Delay(random.Next(8000, 16000), cancellationToken);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null, so automatic reconnection retries forever and ignores the retry
        /// context. The delay is 3–9 whole seconds for a primary connection and 13–19 for a backup,
        /// since Next(3,10) yields 3 to 9.
        /// </summary>
        private class InfiniteRetryPolicy : IRetryPolicy
        {
            private readonly bool _isBackupConnection;
            private readonly Random _random;

            public InfiniteRetryPolicy(bool isBackupConnection)
            {
                _isBackupConnection = isBackupConnection;
                _random = new Random();
            }
            public TimeSpan? NextRetryDelay(RetryContext retryContext)
            {
                return _isBackupConnection ? TimeSpan.FromSeconds(_random.Next(13,20)) : TimeSpan.FromSeconds(_random.Next(3,10));
            }
        }
    }
}
