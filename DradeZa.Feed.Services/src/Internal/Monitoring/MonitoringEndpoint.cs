/*
 * Plain mutable data holder for one monitored participant: its id and name, the time of its last
 * monitoring message, its connection status, and four detail objects held only through their
 * interfaces, all settable within the assembly.
 */
namespace DradeZa.Feed.Services.Internal.Monitoring
{
    using System;
    using Feed.Infrastructure.Interfaces;
    using Feed.Infrastructure.Models;

    internal class MonitoringEndpoint : IMonitoringEndpoint
    {
        public string ParticipantId { get; set; }

        public string ParticipantName { get; set; }

        public DateTime LastMonitoringMessage { get; set; }

        public MonitoringEndpointConnectionStatus ConnectionStatus { get; set; }
        public IMonitoringEndpointContext ContextDetails { get; set; }
        public IMonitoringEndpointConnectionDetails ConnectionDetails { get; set; }
        public IMonitoringEndpointTransportDetails TransportDetails { get; set; }
        public IMonitoringEndpointDetails Details { get; set; }
    }
}
