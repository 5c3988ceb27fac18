using System.Linq;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// Picks the prometheus-net factory of a registry (the default registry when none is given) and
    /// reads the label names and values of a configuration in the same sorted order.
    /// </summary>
    internal static class MetricFactory
    {
        internal static global::Prometheus.IMetricFactory For(global::Prometheus.CollectorRegistry registry)
        {
            return registry == null
                ? global::Prometheus.Metrics.WithCustomRegistry(global::Prometheus.Metrics.DefaultRegistry)
                : global::Prometheus.Metrics.WithCustomRegistry(registry);
        }

        internal static string[] LabelNames(MetricConfiguration configuration)
        {
            return configuration.GetLabelNames().ToArray();
        }

        internal static string[] LabelValues(MetricConfiguration configuration)
        {
            return configuration.GetLabelValues().ToArray();
        }
    }
}
