/*
 * Plain settable strings describing the host environment. No formatting or validation happens
 * here; whatever the caller assigns is kept.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointEnvironmentDetails : IMonitoringEndpointEnvironmentDetails
    {
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string UserName { get; set; }
        public string HostName { get; set; }
    }
}
