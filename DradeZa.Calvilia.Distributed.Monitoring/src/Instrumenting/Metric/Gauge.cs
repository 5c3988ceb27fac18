/*
 * Wraps one labelled series of a prometheus-net gauge built through MetricFactory from the
 * configuration's name, help, label names and initial-value setting. Unlike the counter, the value
 * can be raised, lowered or set directly, and the gauge keeps only the child for its configured
 * label values.
 */
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// A prometheus-net gauge with the labels of its configuration.
    /// </summary>
    public class Gauge
    {
        /// <summary>
        /// Only the labelled child is kept, because every operation here targets the single series
        /// chosen at construction.
        /// </summary>
        private readonly global::Prometheus.Gauge.Child _child;

        public Gauge(GaugeConfiguration configuration)
            : this(configuration, null)
        {
        }

        [System.CLSCompliant(false)]
        public Gauge(GaugeConfiguration configuration, global::Prometheus.CollectorRegistry registry)
        {
            Guard.ArgumentNotNull(configuration, nameof(configuration));

            // A null help text becomes an empty string; the one-argument constructor passes a null
            // registry.
            var gauge = MetricFactory.For(registry).CreateGauge(configuration.Name, configuration.Help ?? string.Empty,
                new global::Prometheus.GaugeConfiguration
                {
                    LabelNames = MetricFactory.LabelNames(configuration),
                    SuppressInitialValue = configuration.SuppressInitialValue
                });
            _child = gauge.WithLabels(MetricFactory.LabelValues(configuration));
        }

        public double Value => _child.Value;

        public void Increment(double value)
        {
            _child.Inc(value);
        }

        public void Decrement(double value)
        {
            _child.Dec(value);
        }

        public void Set(double value)
        {
            // Replaces the current value, whatever earlier increments or decrements produced.
            _child.Set(value);
        }
    }
}
