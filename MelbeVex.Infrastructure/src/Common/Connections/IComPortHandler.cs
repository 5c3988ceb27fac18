/*
 * Serial port handler contract: a settable connection type, a read-only connection id, listing
 * port names, naming, sending strings, and Start and Stop.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Infrastructure.Common.Connections;
public interface IComPortHandler
{
	ComConnectionType ComConnectionType { get; set; }
	string ConnectionId { get; }
	IList<string> GetAvailablePortNames();
	void Send(string message);
	void SetConnectionName(string name);
	void Start();
	void Stop();
}
