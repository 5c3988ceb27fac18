/*
 * One monitored participant: its id and name, time of its last monitoring message, connection
 * status, and separate context, connection, transport and detail views.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Feed.Infrastructure.Models;

public interface IMonitoringEndpoint
{
    string ParticipantId { get; }
    string ParticipantName { get; }
    DateTime LastMonitoringMessage { get; }
    MonitoringEndpointConnectionStatus ConnectionStatus { get; }
    IMonitoringEndpointContext ContextDetails { get; }
    IMonitoringEndpointConnectionDetails ConnectionDetails { get; }
    IMonitoringEndpointTransportDetails TransportDetails { get; }
    IMonitoringEndpointDetails Details { get; }
}
