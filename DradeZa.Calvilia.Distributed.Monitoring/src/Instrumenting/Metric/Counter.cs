/*
 * Wraps one labelled series of a prometheus-net counter: the constructor creates or fetches the
 * counter through MetricFactory, using the configuration's name, help, label names and
 * initial-value setting, and binds it to the configuration's label values. Increment and Value act
 * on that series, and Reset swaps it for a new one under the same labels.
 */
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// A prometheus-net counter with the labels of its configuration.
    /// </summary>
    public class Counter
    {
        private readonly global::Prometheus.Counter _counter;
        private readonly string[] _labelValues;
        /// <summary>
        /// Not readonly because Reset replaces it with a new child.
        /// </summary>
        private global::Prometheus.Counter.Child _child;

        public Counter(CounterConfiguration configuration)
            : this(configuration, null)
        {
        }

        /// <summary>
        /// The one-argument constructor passes a null registry to MetricFactory.For.
        /// </summary>
        [System.CLSCompliant(false)]
        public Counter(CounterConfiguration configuration, global::Prometheus.CollectorRegistry registry)
        {
            Guard.ArgumentNotNull(configuration, nameof(configuration));

            // A null help text becomes an empty string before it reaches prometheus-net.
            _counter = MetricFactory.For(registry).CreateCounter(configuration.Name, configuration.Help ?? string.Empty,
                new global::Prometheus.CounterConfiguration
                {
                    LabelNames = MetricFactory.LabelNames(configuration),
                    SuppressInitialValue = configuration.SuppressInitialValue
                });
            // Kept so Reset can remove and recreate exactly this series.
            _labelValues = MetricFactory.LabelValues(configuration);
            _child = _counter.WithLabels(_labelValues);
        }

        public double Value => _child.Value;

        public void Increment(double value)
        {
            // prometheus-net counters only go up, so a negative value is rejected by the library.
            _child.Inc(value);
        }

        /// <summary>
        /// A counter only grows, so a reset drops the labelled series and starts a new one at zero.
        /// </summary>
        public void Reset()
        {
            // Removing the series first is what makes the next WithLabels return a child that
            // starts at zero.
            _counter.RemoveLabelled(_labelValues);
            _child = _counter.WithLabels(_labelValues);
        }
    }
}
