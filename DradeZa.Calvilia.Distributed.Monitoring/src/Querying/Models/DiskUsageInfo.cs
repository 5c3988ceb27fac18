/*
 * Pairs a disk name with a single-precision usage figure for that disk.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class DiskUsageInfo
	{
		public string DiskName { get; set; }
		public float DiskUsage { get; set; }
	}
}
