/*
 * Measures the time between construction and disposal and records it, in seconds, as a gauge named
 * after the activity, set through the metrics logger.
 */
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using System;
using System.Diagnostics;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting
{
	public class ElapsedTimeGauge : IDisposable
    {
        private readonly IMetricsLogger _logger;
        private readonly Stopwatch _stopwatch;
        private readonly GaugeConfiguration _gaugeConfig;

        public ElapsedTimeGauge(IMetricsLogger logger, string activityName)
        {
            _logger = logger;
            _gaugeConfig = new GaugeConfiguration(activityName, "Gauge created for elapsed time for activity " + activityName, false);
            // Timing starts when the object is built, so the gauge covers the whole lifetime of a
            // using block.
            _stopwatch = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose reports the time.
            if (!disposing) return;

            _stopwatch.Stop();

            // Blocks until the gauge is set; a failure surfaces as an AggregateException. For
            // example, disposing after 1.5 seconds sets the gauge to 1.5.
            _logger.SetAsync(_gaugeConfig, _stopwatch.Elapsed.TotalSeconds).Wait();
        }
    }
}
