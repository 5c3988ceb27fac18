/*
 * Describes read-only inventory state: a bus network manager name, its bus partitions and a
 * connection status.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	public interface IInventoryState
	{
		string BusNetworkManagerName { get; }
		IReadOnlyCollection<string> BusPartitions { get; }
		ConnectionStatus ConnectionStatus { get; }
	}
}
