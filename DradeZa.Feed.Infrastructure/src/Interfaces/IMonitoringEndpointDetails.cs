/*
 * Groups an endpoint's process, bus and host environment details, each behind its own interface.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointDetails
{
    IMonitoringEndpointProcessDetails ProcessDetails { get; }
    IMonitoringEndpointBusDetails BusDetails { get; }
    IMonitoringEndpointEnvironmentDetails EnvironmentDetails { get; }
}
