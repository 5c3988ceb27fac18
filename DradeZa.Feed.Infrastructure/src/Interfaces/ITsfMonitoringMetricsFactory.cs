/*
 * Produces metrics objects; each CreateMetrics call returns an ITsfMonitoringMetrics.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface ITsfMonitoringMetricsFactory
{
    ITsfMonitoringMetrics CreateMetrics();
}
