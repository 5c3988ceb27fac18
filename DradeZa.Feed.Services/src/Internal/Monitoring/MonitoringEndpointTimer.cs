/*
 * Runs a periodic heartbeat that hands a freshly created metrics object to every subscribed
 * callback and commits it when reporting is on. Initialize sets the interval, Start creates the
 * timer, and SubscribeHeartBeat and UnSubscribeHeartBeat change the callback list under a lock.
 * After Dispose these calls are ignored and ticks stop. Reporting can be toggled at any time and
 * takes effect from the next tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointTimer : IMonitoringEndpointTimer
    {
        private readonly object _syncRoot = new object();
        private readonly IList<Action<ITsfMonitoringMetrics>> _actions = new List<Action<ITsfMonitoringMetrics>>();

        private readonly ILoggingApplicationHandler _loggingHandler;
        private readonly ITsfMonitoringMetricsFactory _monitoringMetricsFactory;
        private bool _isDisposing;
        private bool _isDisposed;
        /// <summary>
        /// Interval in milliseconds, used by Start as both the first delay and the period, so Start
        /// must follow Initialize.
        /// </summary>
        private uint _heartBeat;
        private Timer _lifeTimeTimer;

        public MonitoringEndpointTimer(ILoggingApplicationHandler loggingHandler, ITsfMonitoringMetricsFactory monitoringMetricsFactory)
        {
            Ensure.That(loggingHandler, nameof(loggingHandler)).IsNotNull();
            Ensure.That(monitoringMetricsFactory, nameof(monitoringMetricsFactory)).IsNotNull();

            _loggingHandler = loggingHandler;
            _monitoringMetricsFactory = monitoringMetricsFactory;
        }

        public bool Initialized { get; private set; }

        public bool ReportingToStdkAgent { get; private set; }

        private void Tick(object state)
        {
            try
            {
                if (_isDisposing || _isDisposed)
                {
                    return;
                }

                // Read once per tick, so toggling reporting during a tick affects only the next
                // one.
                var reportingToStdkAgent = ReportingToStdkAgent;
                var monitoringMetrics = _monitoringMetricsFactory.CreateMetrics();
                Action<ITsfMonitoringMetrics>[] subscriptions;
                lock (_syncRoot)
                {
                    // Callbacks run on a copy taken under the lock, so a callback can subscribe or
                    // unsubscribe without changing this loop; one removed mid-tick still runs this
                    // time.
                    subscriptions = _actions.ToArray();
                }

                foreach (var subscription in subscriptions)
                {
                    // A callback's error is logged and the rest still run; a dispose during the
                    // loop ends it before the next callback, and nothing is committed.
                    try
                    {
                        if (_isDisposing || _isDisposed)
                        {
                            return;
                        }

                        subscription.Invoke(monitoringMetrics);
                    }
                    catch (Exception e)
                    {
                        _loggingHandler.Error(e, "MonitoringEndpointTimer subscription raised and error.");
                    }
                }

                // Callbacks fill the metrics on every tick, but they are committed only while
                // reporting is on.
                if (reportingToStdkAgent)
                {
                    monitoringMetrics.Commit();
                }
            }
            catch (Exception e)
            {
                _loggingHandler.Error(e, "Error while triggering monitoring loop.");
            }
        }

        public void Initialize(uint heartBeat)
        {
            _heartBeat = heartBeat;

            Initialized = true;
        }

        public void Start()
        {
            _lifeTimeTimer = new Timer(Tick, null, _heartBeat, _heartBeat);
        }

        public void SubscribeHeartBeat(Action<ITsfMonitoringMetrics> @delegate)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            if (_isDisposing || _isDisposed)
            {
                return;
            }

            lock (_syncRoot)
            {
                _actions.Add(@delegate);
            }
        }

        public void UnSubscribeHeartBeat(Action<ITsfMonitoringMetrics> @delegate)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            if (_isDisposing || _isDisposed)
            {
                return;
            }

            lock (_syncRoot)
            {
                _actions.Remove(@delegate);
            }
        }

        public void StartReportingToStdkAgent()
        {
            ReportingToStdkAgent = true;
        }

        public void StopReportingToStdkAgent()
        {
            ReportingToStdkAgent = false;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposing = true;
                // The timer is stopped and the callbacks dropped under the same lock that guards
                // the list.
                if (disposing)
                {
                    _lifeTimeTimer?.Dispose();
                    _actions.Clear();
                }

                _isDisposed = true;
            }
        }
    }
}
