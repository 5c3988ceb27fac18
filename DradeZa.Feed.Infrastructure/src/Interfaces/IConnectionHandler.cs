namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

/// <summary>
/// Handles the connection state.
/// </summary>
public interface IConnectionHandler
{
    /// <summary>
    /// Registers a callback, which is called if the status of the connection is changed.
    /// </summary>
    event EventHandler<ConnectionStatusChangedEventArgs> ConnectionChanged;

    /// <summary>
    /// Registers a callback, which is called before disconnecting.
    /// </summary>
    event EventHandler<ConnectionStatusChangedEventArgs> OnDisconnect;

    /// <summary>
    /// Connects the bus (The around bus communication is established).
    /// </summary>
    void Connect();

    /// <summary>
    /// Disconnects the bus (The around bus communication is terminated). 
    /// </summary>
    void Disconnect();

    /// <summary>
    /// Gets a value, which indicates whether the bus communication is established or not.
    /// </summary>
    bool Connected { get; }

    /// <summary>
    /// Gets the connected date and time (UTC).
    /// </summary>
    DateTime ConnectedAt { get; }
}
