/*
 * Publishes one text as a labelled gauge fixed at 1, so readers find the current text in a label
 * rather than in the sample value. The constructor registers the gauge once with the
 * configuration's label names and no initial series. Each Set writes the text into the
 * configuration, derives the label values from it, and removes the previous series if they differ.
 * It then sets the new series to 1, all under one lock so only one series stays live.
 */
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric
{
    /// <summary>
    /// A text value published as a gauge of 1 whose "value" label holds the text. Setting another
    /// text drops the series of the old text and starts one for the new.
    /// </summary>
    public class StringInfo
    {
        /// <summary>
        /// Keeps the configuration update, the removal and the new set as one step; without it two
        /// concurrent callers could each leave a series at 1.
        /// </summary>
        private readonly object _lock = new object();
        private readonly StringInfoConfiguration _configuration;
        private readonly global::Prometheus.Gauge _gauge;
        /// <summary>
        /// Null until the first Set, so the first call removes nothing.
        /// </summary>
        private string[] _labelValues;

        public StringInfo(StringInfoConfiguration configuration)
            : this(configuration, null)
        {
        }

        [System.CLSCompliant(false)]
        public StringInfo(StringInfoConfiguration configuration, global::Prometheus.CollectorRegistry registry)
        {
            Guard.ArgumentNotNull(configuration, nameof(configuration));

            _configuration = configuration;
            _gauge = MetricFactory.For(registry).CreateGauge(configuration.Name, configuration.Help ?? string.Empty,
                new global::Prometheus.GaugeConfiguration
                {
                    LabelNames = MetricFactory.LabelNames(configuration),
                    SuppressInitialValue = true
                });
        }

        public void Set(string value)
        {
            Guard.ArgumentNotNull(value, nameof(value));

            lock (_lock)
            {
                // Mutates the shared configuration, so the label values read on the next line
                // already carry the new text.
                _configuration.UpdateValue(value);
                var labelValues = MetricFactory.LabelValues(_configuration);

                // Example: after Set("a"), Set("b") removes the series for "a" and sets "b" to 1;
                // a second Set("b") compares equal and only sets 1 again.
                if (_labelValues != null && !System.Linq.Enumerable.SequenceEqual(_labelValues, labelValues))
                {
                    _gauge.RemoveLabelled(_labelValues);
                }

                _labelValues = labelValues;
                _gauge.WithLabels(_labelValues).Set(1);
            }
        }
    }
}
