/*
 * Collects monitoring data through Report overloads, one for each monitoring data-model type, plus
 * a separate Commit step.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface ITsfMonitoringMetrics
{
    void Report(MonitoringEndpoint environmentDetailMetrics);

    void Report(MonitoringEndpointUsedTopic usedTopicMetrics);

    void Report(MonitoringEndpointEnvironmentDetails environmentDetailMetrics);

    void Report(MonitoringEndpointBusDetails busDetailMetrics);

    void Report(MonitoringEndpointProcessDetails processDetailMetrics);

    void Commit();
}
