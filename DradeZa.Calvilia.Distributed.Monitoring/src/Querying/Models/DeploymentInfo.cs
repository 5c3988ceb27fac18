/*
 * Holds a machine name and an OS version string, both freely settable.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class DeploymentInfo
	{
		public string MachineName { get; set; }
		public string OsVersion { get; set; }
	}
}
