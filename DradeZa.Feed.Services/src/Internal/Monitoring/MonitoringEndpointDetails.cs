/*
 * Groups the process, bus and environment detail objects into one value. Each part is an interface
 * reference and may be null until assigned.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointDetails : IMonitoringEndpointDetails
    {
        public IMonitoringEndpointProcessDetails ProcessDetails { get; set; }
        public IMonitoringEndpointBusDetails BusDetails { get; set; }
        public IMonitoringEndpointEnvironmentDetails EnvironmentDetails { get; set; }
    }
}
