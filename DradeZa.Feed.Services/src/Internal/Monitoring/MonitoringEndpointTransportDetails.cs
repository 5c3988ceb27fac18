using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    /// <summary>
    ///     The monitoring endpoint's data and message bus transport details
    /// </summary>
    internal class MonitoringEndpointTransportDetails : IMonitoringEndpointTransportDetails
    {
        /// <summary>
        ///     The data models loaded by the monitoring endpoint
        /// </summary>
        public IEnumerable<IMonitoringEndpointDataModelAssembly> LoadedDataModels { get; set; }

        /// <summary>
        ///     The topics the monitoring endpoint hosts
        /// </summary>
        public IEnumerable<IMonitoringEndpointTopic> HostedTopics { get; set; }

    }
}
