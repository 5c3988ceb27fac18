/*
 * Resolves the metrics collector from the SimpleInjector container on each call, so its lifetime
 * and dependencies follow the container's registration.
 */
using SimpleInjector;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring;

internal class TsfMonitoringMetricsFactory : ITsfMonitoringMetricsFactory
{
    private readonly Container _container;

    public TsfMonitoringMetricsFactory(Container container)
    {
        _container = container;
    }

    public ITsfMonitoringMetrics CreateMetrics()
    {
        return _container.GetInstance<ITsfMonitoringMetrics>();
    }
}
