/*
 * Settable name and version pair describing one assembly, with no checks on either value.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointDataModel : IMonitoringEndpointDataModelAssembly
    {
        public string AssemblyName { get; set; }
        public string AssemblyVersion { get; set; }
    }
}
