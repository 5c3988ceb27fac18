/*
 * Describes one node in a watchdog cluster: host, delegate IP, two ports, priority, and status as
 * both a number and a name.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class PgPoolNodeInfo
	{
		public string NodeName { get; set; }
		public string Hostname { get; set; }
		public string DelegateIP { get; set; }
		public int PgPoolPort { get; set; }
		public int WatchdogPort { get; set; }
		public int NodePriority { get; set; }
		public int Status { get; set; }
		public string StatusName { get; set; }

	}
}
