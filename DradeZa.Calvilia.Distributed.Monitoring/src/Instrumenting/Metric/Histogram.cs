/*
 * Wraps one labelled series of a prometheus-net histogram built through MetricFactory, taking the
 * name, help, label names and initial-value setting from the configuration. Custom buckets are
 * sorted before they are passed on, and observations go to the child for the configured label
 * values.
 */
using System.Linq;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// A prometheus-net histogram with the labels and buckets of its configuration (the library's
    /// default buckets when none are given).
    /// </summary>
    public class Histogram
    {
        private readonly global::Prometheus.Histogram.Child _child;

        public Histogram(HistogramConfiguration configuration)
            : this(configuration, null)
        {
        }

        [System.CLSCompliant(false)]
        public Histogram(HistogramConfiguration configuration, global::Prometheus.CollectorRegistry registry)
        {
            Guard.ArgumentNotNull(configuration, nameof(configuration));

            // Buckets are assigned only below, so when none are configured this object keeps the
            // library's own bucket setting.
            var histogramConfiguration = new global::Prometheus.HistogramConfiguration
            {
                LabelNames = MetricFactory.LabelNames(configuration),
                SuppressInitialValue = configuration.SuppressInitialValue
            };
            // A null or empty bucket list leaves the library's defaults in place.
            if (configuration.Buckets != null && configuration.Buckets.Count > 0)
            {
                // Buckets are sorted ascending because histogram bucket bounds must increase: {5,
                // 0.1, 1} becomes {0.1, 1, 5}.
                histogramConfiguration.Buckets = configuration.Buckets.OrderBy(b => b).ToArray();
            }

            // A null help text becomes an empty string; the one-argument constructor passes a null
            // registry.
            var histogram = MetricFactory.For(registry).CreateHistogram(configuration.Name, configuration.Help ?? string.Empty, histogramConfiguration);
            _child = histogram.WithLabels(MetricFactory.LabelValues(configuration));
        }

        public void Observe(double value)
        {
            // Each observation adds to the sum and count and to every bucket whose upper bound is
            // at least the value: 0.5 with bounds {0.1, 1, 5} counts in 1 and 5.
            _child.Observe(value);
        }
    }
}
