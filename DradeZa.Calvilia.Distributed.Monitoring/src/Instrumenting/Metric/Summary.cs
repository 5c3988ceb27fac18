/*
 * Builds a prometheus-net summary from a configuration and binds one labelled child at
 * construction, so every Observe feeds that single series. Label names and values both come from
 * the configuration, and the quantile objectives are converted into the library's pairs. The age
 * bucket count and buffer size are passed on only when positive. Because the child is picked once,
 * later changes to the configuration's label values do not move observations to another series.
 */
using System.Linq;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// A prometheus-net summary with the labels, objectives and age window of its configuration;
    /// unset values (no objectives, zero buckets or buffer) keep the library's defaults.
    /// </summary>
    public class Summary
    {
        /// <summary>
        /// The only series this instance writes to.
        /// </summary>
        private readonly global::Prometheus.Summary.Child _child;

        public Summary(SummaryConfiguration configuration)
            : this(configuration, null)
        {
        }

        [System.CLSCompliant(false)]
        public Summary(SummaryConfiguration configuration, global::Prometheus.CollectorRegistry registry)
        {
            Guard.ArgumentNotNull(configuration, nameof(configuration));

            var summaryConfiguration = new global::Prometheus.SummaryConfiguration
            {
                LabelNames = MetricFactory.LabelNames(configuration),
                SuppressInitialValue = configuration.SuppressInitialValue,
                MaxAge = configuration.MaxAge
            };
            // Any non-null list, even an empty one, replaces the library's objectives; only null
            // keeps them.
            if (configuration.Objectives != null)
            {
                summaryConfiguration.Objectives = configuration.Objectives
                    .Select(o => new global::Prometheus.QuantileEpsilonPair(o.Quantile, o.Epsilon))
                    .ToList();
            }
            // Zero or negative counts are not passed on, so AgeBuckets 0 leaves the library's own
            // bucket count.
            if (configuration.AgeBuckets > 0)
            {
                summaryConfiguration.AgeBuckets = configuration.AgeBuckets;
            }
            if (configuration.BufferSize > 0)
            {
                summaryConfiguration.BufferSize = configuration.BufferSize;
            }

            var summary = MetricFactory.For(registry).CreateSummary(configuration.Name, configuration.Help ?? string.Empty, summaryConfiguration);
            // Label values are read once here; Observe never looks at the configuration again.
            _child = summary.WithLabels(MetricFactory.LabelValues(configuration));
        }

        public void Observe(double value)
        {
            _child.Observe(value);
        }
    }
}
