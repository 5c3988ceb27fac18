/*
 * Wraps the data and message bus handler so a caller can start and stop its network connection and
 * learn of status changes. Initialize must run first: it hooks the bus status event, and Connect
 * and Disconnect refuse to run until it has. Each bus status change is logged and then passed on
 * through ConnectionChanged. Disconnect raises OnDisconnect itself before asking the bus to drop.
 */
using System;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Services.External;

internal class ParticipantConnectionHandler : IInternalConnectionHandler {
  private readonly IInternalDataMessageBusHandler _busHandler;
  private readonly ILoggingApplicationHandler     _loggingApplicationHandler;

  public ParticipantConnectionHandler (IInternalDataMessageBusHandler busHandler, ILoggingApplicationHandler loggingApplicationHandler) {
    Ensure.That (busHandler).IsNotNull ();
    Ensure.That (loggingApplicationHandler).IsNotNull ();

    _busHandler                = busHandler;
    _loggingApplicationHandler = loggingApplicationHandler;
  }

  private void BusNetworkManagerOnConnectionStatusChanged (object            sender,
                                                           ConnectionStatusChangedEventArgs connectionStatusChangedEventArgs) {
    switch (connectionStatusChangedEventArgs.ConnectionStatus) {
      case ConnectionStatus.Connected:
        _loggingApplicationHandler.Info ("Data & Message bus connected to the network.");
        break;
      case ConnectionStatus.Disconnected:
      // Undefined and Error are logged the same as a drop, so any status other than Connected reads
      // as disconnected.
      case ConnectionStatus.Undefined:
      case ConnectionStatus.Error:
        _loggingApplicationHandler.Warn ("Data & Message bus disconnected from the network.");
        break;
    }


    // Forwarded for every status, including any not matched above, which are passed on without a
    // log line.
    ConnectionChanged?.Invoke (this, connectionStatusChangedEventArgs);
  }

  public void Initialize () {
    // Calling Initialize a second time adds another subscription, so every status change would
    // then be logged and forwarded twice.
    _busHandler.ConnectionStatusChanged += BusNetworkManagerOnConnectionStatusChanged;

    Initialized = true;
  }

  public void Connect () {
    Ensure.That (Initialized).Is (true);

    _busHandler.Connect ();

    // The timestamp is local time taken after the bus call returns. It is set whether or not the
    // bus has actually reached Connected, and Disconnect leaves it unchanged.
    ConnectedAt = DateTime.Now;
  }

  public void Disconnect () {
    Ensure.That (Initialized).Is (true);

    // OnDisconnect fires before the bus disconnect call runs. The bus's own status change arrives
    // separately through ConnectionChanged.
    OnDisconnect?.Invoke (this,
                          new ConnectionStatusChangedEventArgs (ConnectionStatus.Disconnected));


    _busHandler.Disconnect ();
  }

  public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionChanged;
  public event EventHandler<ConnectionStatusChangedEventArgs> OnDisconnect;
  /// <summary>
  /// Read live from the bus on each access rather than cached, so it can disagree with ConnectedAt.
  /// </summary>
  public          bool                                        Connected => _busHandler?.ConnectionStatus == ConnectionStatus.Connected;
  public          bool                                        Initialized { get; private set; }
  public          DateTime                                    ConnectedAt { get; private set; }
}
