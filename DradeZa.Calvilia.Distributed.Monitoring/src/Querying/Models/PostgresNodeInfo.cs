/*
 * Describes one backend node: host and port, numeric and named status, weight, role, replication
 * delay, and last status change kept as a string.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class PostgresNodeInfo
	{
		public string Hostname { get; set; }
		public int Port { get; set; }
		public int Status { get; set; }
		public string StatusName { get; set; }
		public float Weight { get; set; }
		public string BackendRole { get; set; }
		public float ReplicationDelay { get; set; }
		public string LastStatusChange { get; set; }
	}
}
