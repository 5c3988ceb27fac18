/*
 * Tracks connections keyed by a string connection id: internal ids with ip and port strings, add,
 * update or remove from a ConnectionResponse, keep-alives and status refreshes; ConnectionStatus
 * lists three states.
 */
using MelbeVex.Infrastructure.Event.Connections;
using System.Collections.Generic;
using ServiceContracts.Publisher;

namespace MelbeVex.Infrastructure.Common.Connections;
public interface IConnectionHandling
{
	void AddInternalId(string connectionId, string internalId, string ip, string port);
	void AddOrUpdate(ConnectionResponse connectionResponse);
	IList<string> GetInternalIds(string connectionId);
	void RemoveConnection(ConnectionResponse connectionResponse);
	void SendKeepAlive();
	void UpdateAllConnectionStatus();
	void UpdateConnectionState(string connectionId, bool connected);
}

/// <summary>
/// Reconnected is a value of its own, apart from Connected, so code that switches on this enum has
/// three cases to handle.
/// </summary>
public enum ConnectionStatus
{
	Connected,
	Disconnected,
	Reconnected,
}
