/*
 * Host facts for an endpoint: operating system name and version, user and host name.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointEnvironmentDetails
{
    string OsName { get; }
    string OsVersion { get; }
    string UserName { get; }
    string HostName { get; }
}
