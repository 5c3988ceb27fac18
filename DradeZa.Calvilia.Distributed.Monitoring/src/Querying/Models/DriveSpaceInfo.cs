/*
 * Describes one drive by name; the available-space percentage is set on its own and is not
 * computed from total and available space.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class DriveSpaceInfo
	{
		public string DriveName { get; set; }
		public double TotalSpace { get; set; }
		public double AvailableSpace { get; set; }
		public double AvailableSpacePercent { get; set; }
	}
}
