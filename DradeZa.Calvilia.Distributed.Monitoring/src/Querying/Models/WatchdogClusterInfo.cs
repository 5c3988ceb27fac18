/*
 * Summarises a watchdog cluster: quorum state, node counts, master identity and the node list. The
 * empty constructor starts a new list; the other stores the caller's list as given. NodeCount is
 * set separately, not taken from the list.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class WatchdogClusterInfo
	{
		public WatchdogClusterInfo()
		{
			PgPoolNodes = new List<PgPoolNodeInfo>();
		}

		public WatchdogClusterInfo(IList<PgPoolNodeInfo> pgpoolNodes)
		{
			PgPoolNodes = pgpoolNodes;
		}

		public string QuorumState { get; set; }
		public int NodeCount { get; set; }
		public int RemoteNodes { get; set; }
		public int AliveRemoteNodes { get; set; }
		public string MasterHostname { get; set; }
		public string MasterNodeName { get; set; }
		public IList<PgPoolNodeInfo> PgPoolNodes { get; set; }
	}
}
