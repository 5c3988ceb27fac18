/*
 * Sends three monitoring data models (used topic, environment details and bus details) through
 * overloads that the compiler selects by argument type.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IPrometheusHandler
{
    void Send(MonitoringEndpointUsedTopic monitoringEndpointUsedTopic);
        
    void Send(MonitoringEndpointEnvironmentDetails monitoringEndpointEnvironmentDetails);
        
    void Send(MonitoringEndpointBusDetails monitoringEndpointBusDetails);
}
