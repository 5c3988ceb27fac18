/*
 * Holds a VM status string plus a service status as number and text.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class PgPoolVMInfo
	{
		public string VMStatus { get; set; }
		public int ServiceStatus { get; set; }
		public string TextServiceStatus { get; set; }
	}
}
