/*
 * Process facts for an endpoint: id and name as strings, CPU and memory use, and the entry
 * assembly's name and version.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointProcessDetails
{
    string ProcessId { get; }
    string ProcessName { get; }
    decimal CpuUsage { get; }
    decimal MemoryUsage { get; }
    string EntryAssemblyName { get; }
    string EntryAssemblyVersion { get; }
}
