/*
 * Serves application metrics over a Prometheus MetricServer and records counter, gauge, histogram,
 * summary and string-info values through wrapper types. Each wrapper is created on first use and
 * cached in a concurrent dictionary keyed by the configuration Id, so later calls with the same Id
 * update the same metric. Every update method validates its arguments, writes a trace message, and
 * runs the change synchronously through ExecuteAsync, which hands back an already completed task.
 * If the options carry a Url, metrics go to a private registry served at that Url; otherwise they
 * go to the Prometheus default registry on the configured port. The server only begins serving
 * after Start, and Dispose stops it.
 */
using Prometheus;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

using Microsoft.Extensions.Options;

using Counter = DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric.Counter;
using Gauge = DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric.Gauge;
using Histogram = DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric.Histogram;
using Summary = DradeZa.Calvilia.Distributed.Monitoring.Instrumenting.Metric.Summary;
using CounterConfiguration = DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration.CounterConfiguration;
using GaugeConfiguration = DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration.GaugeConfiguration;
using HistogramConfiguration = DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration.HistogramConfiguration;
using SummaryConfiguration = DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration.SummaryConfiguration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting
{
    using Metrics = global::Prometheus.Metrics;

    public class AgentlessMetricsLogger : IMetricsLogger, IDisposable
    {
        private readonly ILoggingManager _loggingManager;
        private readonly MetricServer _metricServer;
        private readonly ApplicationHeartbeat _applicationHeartbeat;

        /// <summary>
        /// One cache per metric kind, keyed by configuration Id; the configuration passed on the
        /// first call for an Id builds the wrapper, and later configurations with that Id only look
        /// it up.
        /// </summary>
        private readonly ConcurrentDictionary<string, Gauge> _gauges;
        private readonly ConcurrentDictionary<string, Counter> _counters;
		private readonly ConcurrentDictionary<string, StringInfo> _stringInfoMetrics;
		private readonly ConcurrentDictionary<string, Histogram> _histograms;
		private readonly ConcurrentDictionary<string, Summary> _summaries;
		/// <summary>
		/// Stays null unless a Url was configured; every update method checks it to pick which
		/// wrapper constructor to call.
		/// </summary>
		private readonly CollectorRegistry _customCollectorRegistry;

		public bool Disposed { get; private set; }

		/// <summary>
		/// Exposes the process-wide Prometheus registry, which the constructor may have given
		/// static labels.
		/// </summary>
		[CLSCompliant(false)]
        public static CollectorRegistry DefaultRegistry => Metrics.DefaultRegistry;

        /// <summary>
        /// Uses a default options object, so the port, name and Url are whatever
        /// AgentlessMetricsLoggerOptions defaults to.
        /// </summary>
        public AgentlessMetricsLogger(ILoggingManager loggingManager)
            : this(loggingManager, options: new OptionsWrapper<AgentlessMetricsLoggerOptions>(new AgentlessMetricsLoggerOptions())){}

        /// <summary>
        /// No Url is set here, so this path always serves the default registry on the given port.
        /// </summary>
        public AgentlessMetricsLogger(ILoggingManager loggingManager, string applicationName, int port)
            : this(loggingManager, options: new OptionsWrapper<AgentlessMetricsLoggerOptions>(new AgentlessMetricsLoggerOptions()
            {
                Port = port,
                ApplicationName = applicationName
            })){}

        public AgentlessMetricsLogger(ILoggingManager loggingManager, IOptions<AgentlessMetricsLoggerOptions> options)
        {
            Guard.ArgumentNotNull(options, nameof(options));
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            _loggingManager = loggingManager;
			_gauges = new ConcurrentDictionary<string, Gauge>();
			_counters = new ConcurrentDictionary<string, Counter>();
			_stringInfoMetrics = new ConcurrentDictionary<string, StringInfo>();
			_histograms = new ConcurrentDictionary<string, Histogram>();
			_summaries = new ConcurrentDictionary<string, Summary>();
			// The labels go on the process-wide default registry even when a custom registry is
			// used below, so they reach every metric in that registry, not only this logger's.
			if (options.Value.MandatoryLabels != null)
			{
				Metrics.DefaultRegistry.SetStaticLabels(options.Value.MandatoryLabels);
			}

			// The heartbeat receives this instance, so its reports go through the same registry
			// choice made below.
			_applicationHeartbeat = new ApplicationHeartbeat(this, options.Value.ApplicationName);

			string metricsUrl = options.Value.Url;
			// Null, empty or whitespace Url means the server exposes the default registry on the
			// port.
			if (String.IsNullOrWhiteSpace(metricsUrl))
            {
				_metricServer = new MetricServer(options.Value.Port);
			}
			else
			{
				// A separate registry gets its own copy of the mandatory labels, because the
				// default registry's static labels do not carry over to it.
				_customCollectorRegistry = Metrics.NewCustomRegistry();
				if (options.Value.MandatoryLabels != null)
				{
					_customCollectorRegistry.SetStaticLabels(options.Value.MandatoryLabels);
				}
				_metricServer = new MetricServer(options.Value.Port, metricsUrl, _customCollectorRegistry);
			}
		}

		/// <summary>
		/// The constructor only builds the server; nothing is served until this is called.
		/// </summary>
		public void Start()
		{
			_metricServer.Start();
		}

		public void Stop()
		{
			_metricServer.Stop();
		}

		public Task StopAsync()
		{
			return _metricServer.StopAsync();
		}

		public async Task AssertApplicationHeartbeatAsync()
		{
			await _applicationHeartbeat.AssertApplicationHeartbeatAsync()
				.ConfigureAwait(false);
		}

		public async Task IncrementAsync(CounterConfiguration configuration)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			// The guard above only makes a null argument fail early, before the nested call checks
			// it again.
			await IncrementAsync(configuration, 1)
				.ConfigureAwait(false);
		}

		public async Task IncrementAsync(CounterConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));
			// Negative amounts are rejected, for counters and also for gauge increments; lowering
			// a gauge goes through DecrementAsync instead.
			Guard.ArgumentNotLowerThan(value, 0, nameof(value));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.IncrementAsync), nameof(CounterConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				// Under contention ConcurrentDictionary.GetOrAdd may run the factory more than
				// once, but only one stored wrapper is returned to every caller.
				Counter counter = _customCollectorRegistry == null ?
					_counters.GetOrAdd(configuration.Id, s => new Counter(configuration))
					: _counters.GetOrAdd(configuration.Id, s => new Counter(configuration, _customCollectorRegistry));

				counter.Increment(value);

				// Reached only if the increment did not throw; a failure leaves the flag unchanged
				// and ends up in the returned task.
				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		public async Task IncrementAsync(GaugeConfiguration configuration)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			await IncrementAsync(configuration, 1)
				.ConfigureAwait(false);
		}

		public async Task IncrementAsync(GaugeConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));
			Guard.ArgumentNotLowerThan(value, 0, nameof(value));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.IncrementAsync), nameof(GaugeConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Gauge gauge = _customCollectorRegistry == null ?
					_gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration))
					: _gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration, _customCollectorRegistry));

				gauge.Increment(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		public async Task DecrementAsync(GaugeConfiguration configuration)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			await DecrementAsync(configuration, 1)
				.ConfigureAwait(false);
		}

		public async Task DecrementAsync(GaugeConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));
			Guard.ArgumentNotLowerThan(value, 0, nameof(value));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.DecrementAsync), nameof(GaugeConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Gauge gauge = _customCollectorRegistry == null ?
					_gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration))
					: _gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration, _customCollectorRegistry));

				gauge.Decrement(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		/// <summary>
		/// A counter not seen before is created here and then reset, so a reset alone registers the
		/// metric.
		/// </summary>
		public async Task ResetAsync(CounterConfiguration configuration)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.ResetAsync), nameof(CounterConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Counter counter = _customCollectorRegistry == null ?
					_counters.GetOrAdd(configuration.Id, s => new Counter(configuration))
					: _counters.GetOrAdd(configuration.Id, s => new Counter(configuration, _customCollectorRegistry));

				counter.Reset();

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		/// <summary>
		/// Unlike the increment and decrement paths, any value is accepted, including negatives.
		/// </summary>
		public async Task SetAsync(GaugeConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.SetAsync), nameof(GaugeConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Gauge gauge = _customCollectorRegistry == null ?
					_gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration))
					: _gauges.GetOrAdd(configuration.Id, s => new Gauge(configuration, _customCollectorRegistry));

				gauge.Set(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		/// <summary>
		/// For histograms "set" means one observation added to the buckets, not a replacement of a
		/// stored value.
		/// </summary>
		public async Task SetAsync(HistogramConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.SetAsync), nameof(HistogramConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Histogram histogram = _customCollectorRegistry == null ?
					_histograms.GetOrAdd(configuration.Id, s => new Histogram(configuration))
					: _histograms.GetOrAdd(configuration.Id, s => new Histogram(configuration, _customCollectorRegistry));

				histogram.Observe(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		public async Task SetAsync(SummaryConfiguration configuration, double value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.SetAsync), nameof(SummaryConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				Summary summary = _customCollectorRegistry == null ?
					_summaries.GetOrAdd(configuration.Id, s => new Summary(configuration))
					: _summaries.GetOrAdd(configuration.Id, s => new Summary(configuration, _customCollectorRegistry));

				summary.Observe(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		public async Task SetAsync(StringInfoConfiguration configuration, string value)
		{
			Guard.ArgumentNotNull(configuration, nameof(configuration));
			// An empty or whitespace value is rejected before the trace message or any cache
			// lookup.
			Guard.ArgumentNotNullOrWhiteSpace(value, nameof(value));

			_loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}-{1}: metric {2}", nameof(this.SetAsync), nameof(StringInfoConfiguration), configuration.Name);

			await ExecuteAsync(() =>
			{
				StringInfo stringInfo = _customCollectorRegistry == null ?
					_stringInfoMetrics.GetOrAdd(configuration.Id, s => new StringInfo(configuration))
					: _stringInfoMetrics.GetOrAdd(configuration.Id, s => new StringInfo(configuration, _customCollectorRegistry));

				stringInfo.Set(value);

				configuration.IsLabelListFrozen = true;
			})
			.ConfigureAwait(false);
		}

		/// <summary>
		/// A new configuration is built on each call; whether repeated calls reach the same cached
		/// gauge depends on the Id GaugeConfiguration derives from the name.
		/// </summary>
		public async Task SetGaugeAsync(string gaugeName, double value)
		{
			var gaugeConfig = new GaugeConfiguration(gaugeName, "Simple application gauge", false);

			await SetAsync(gaugeConfig, value)
				.ConfigureAwait(false);
		}

		public async Task SetStringInfoAsync(string infoName, string value)
		{
			// The value is passed both into the configuration and to SetAsync.
			var stringInfoConfig = new StringInfoConfiguration(infoName, "Simple application string info", false, value);

			await SetAsync(stringInfoConfig, value)
				.ConfigureAwait(false);
		}

		/// <summary>
		/// A negative value reaches the guard in IncrementAsync and fails there.
		/// </summary>
		public async Task IncrementCounterAsync(string counterName, double value)
		{
			var counterInfoConfig = new CounterConfiguration(counterName, "Simple application counter", false);

			await IncrementAsync(counterInfoConfig, value)
				.ConfigureAwait(false);
		}

		public async Task IncrementCounterAsync(string counterName)
		{
			await IncrementCounterAsync(counterName, 1).ConfigureAwait(false);
		}

        /// <summary>
        /// Dispose(true) runs the cleanup once, and the finalizer is suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Disposed flag makes repeated calls return early; the only cleanup is stopping the
        /// metric server.
        /// </summary>
        protected virtual void Dispose(bool disposeManaged)
        {
            if (Disposed) return;
            Disposed = true;

            if (disposeManaged) _metricServer.Stop();
        }

		/// <summary>
		/// The interface wants a plain IDisposable, so this forwards to the public method that
		/// returns the concrete gauge.
		/// </summary>
		IDisposable IMetricsLogger.CreateElapsedTimeGauge(string activityName)
		{
			return this.CreateElapsedTimeGauge(activityName);
		}
		public ElapsedTimeGauge CreateElapsedTimeGauge(string activityName)
		{
			// Null or whitespace names are rejected before a stopwatch starts.
			Guard.ArgumentNotNullOrWhiteSpace(activityName, nameof(activityName));

			return new ElapsedTimeGauge(this, activityName);
		}

		/// <summary>
		/// Runs the action on the caller's thread and returns a task that is already finished. An
		/// OperationCanceledException turns into a canceled task and any other exception into a
		/// faulted one, so callers that await it see the error again. For example, if a wrapper's
		/// Increment throws, awaiting IncrementAsync raises that exception.
		/// </summary>
		private static Task ExecuteAsync(Action action)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();

            try
            {
                action();

                taskCompletionSource.SetResult(true);
            }
            catch (OperationCanceledException)
            {
                taskCompletionSource.SetCanceled();
            }
            catch (Exception e)
            {
                taskCompletionSource.SetException(e);
            }

            return taskCompletionSource.Task;
        }

    }
}
