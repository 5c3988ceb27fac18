/*
 * Settable snapshot of a process: id and name as strings, CPU and memory usage as decimals, and
 * the entry assembly's name and version. Nothing is computed here.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointProcessDetails : IMonitoringEndpointProcessDetails
    {
        public string ProcessId { get; set; }
        public string ProcessName { get; set; }
        public decimal CpuUsage { get; set; }
        public decimal MemoryUsage { get; set; }
        public string EntryAssemblyName { get; set; }
        public string EntryAssemblyVersion { get; set; }
    }
}
