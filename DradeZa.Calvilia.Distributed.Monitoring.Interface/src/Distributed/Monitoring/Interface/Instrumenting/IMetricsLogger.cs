/*
 * Defines the calls for recording metrics. Counters and gauges are raised or lowered, and gauges,
 * histograms and summaries take observed values. String info metrics take a text value. Each
 * metric is described by its configuration object, and each call returns a task. Name-based
 * helpers set gauges, counters and info values without a configuration. A disposable gauge covers
 * the elapsed time of a named activity.
 */
using System;
using System.Threading.Tasks;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting
{
	public interface IMetricsLogger
	{
		// Counters
		Task IncrementAsync(CounterConfiguration configuration);
		Task IncrementAsync(CounterConfiguration configuration, double value);
		Task IncrementAsync(GaugeConfiguration configuration);
		Task IncrementAsync(GaugeConfiguration configuration, double value);
		Task DecrementAsync(GaugeConfiguration configuration);
		Task DecrementAsync(GaugeConfiguration configuration, double value);
		Task ResetAsync(CounterConfiguration configuration);

		// Monitoring Values (GaugeValues, Histrogram, Summary)
		Task SetAsync(GaugeConfiguration configuration, double value);
		Task SetAsync(HistogramConfiguration configuration, double value);
		Task SetAsync(SummaryConfiguration configuration, double value);

		// StringInfo Labels
		Task SetAsync(StringInfoConfiguration configuration, string value);

		IDisposable CreateElapsedTimeGauge(string activityName);
		Task SetGaugeAsync(string gaugeName, double value);
		
		Task IncrementCounterAsync(string counterName, double value);
		Task IncrementCounterAsync(string counterName);
		
		Task SetStringInfoAsync(string infoName, string value);
		
		Task AssertApplicationHeartbeatAsync();
	}
}
