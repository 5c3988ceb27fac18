/*
 * Snapshot of a machine's hardware load: CPU, GPU and network usage, memory, drives, disks and
 * battery. The parameterless constructor creates empty collections, while the other adopts the
 * caller's own collections without copying them or checking for null.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class SystemHardwareInfo
	{
		public SystemHardwareInfo(
			Dictionary<string, float> gpuUsage, 
			Dictionary<string, float> networkUsage, 
			List<DriveSpaceInfo> driveSpaces, 
			List<DiskUsageInfo> diskUsage
		)
		{
			GpuUsage = gpuUsage;
			NetworkUsage = networkUsage;
			DriveSpaces = driveSpaces;
			DiskUsage = diskUsage;
		}

		public SystemHardwareInfo()
		{
			GpuUsage = new Dictionary<string, float>();
			NetworkUsage = new Dictionary<string, float>();
			DriveSpaces = new List<DriveSpaceInfo>();
			DiskUsage = new List<DiskUsageInfo>();
		}

		public float CpuUsage { get; set; }
		/// <summary>
		/// Get-only, so this dictionary instance cannot be swapped after construction, though its
		/// entries can still change.
		/// </summary>
		public IDictionary<string, float> GpuUsage { get; }
		public float TotalMemory { get; set; }
		public float AvailableMemory { get; set; }
		public IDictionary<string, float> NetworkUsage { get; }
		public IList<DriveSpaceInfo> DriveSpaces { get; set; }
		public IList<DiskUsageInfo> DiskUsage { get; set; }
		public BatteryStatusKind BatteryStatus { get; set; }
		public float BatteryPercentage { get; set; }
	}
}
