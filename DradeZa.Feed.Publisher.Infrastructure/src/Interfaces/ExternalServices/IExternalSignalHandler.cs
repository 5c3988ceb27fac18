using DradeZa.Feed.Publisher.Infrastructure.Models;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
    /// <summary>
    /// Provides a handler for signals connected to external hardware (e.g. a time code generator).
    /// </summary>
    public interface IExternalSignalHandler
    {
		/// <summary>
		/// Occurs when <see cref="ConnectionState"/> changes.
		/// </summary>
		/// <remarks>
		/// The connection state may degrade depending on the hardware. (e.g. degrade indicates it with <see cref="SignalConnectionState.Disconnected"/> when the signal is disconnected).
		/// This is handled inside the infrastructure such as <see cref="ITimeCodeHandler"/> or <see cref="ITimeBaseHandler"/> and triggers like <see cref="ITimeCodeHandler.TimeCodeChanged"/> will be triggered as they are directly connected to <see cref="ConnectionState"/>
		/// </remarks>
		event EventHandler<SignalConnectionState> ConnectionStateChanged;
		/// <summary>
		/// Gets the current connection state.
		/// </summary>
		/// <seealso cref="SignalConnectionState"/>
		SignalConnectionState ConnectionState { get; }
	}
}
