/*
 * Keeps a thread-safe, time-windowed list of values: Enqueue stamps each value with the current
 * UTC time, and GetStatisticAsOf drops values older than the window before returning the rest
 * sorted ascending. Initialize must run before either call, since both check Initialized; Clear
 * does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointStatisticsQueue<TPayload> : IMonitoringEndpointStatisticsQueue<TPayload>
    {
        private readonly object _lock = new object();

        private readonly Queue<Tuple<DateTime, TPayload>> _statisticsQueue = new Queue<Tuple<DateTime, TPayload>>();

        private int _timeFrame;

        /// <summary>
        /// A value exactly one window old still counts; only strictly older ones are outdated.
        /// </summary>
        private bool TransmissionTimeValueOutdated(DateTime asOf, DateTime measuredTime)
        {
            return ((asOf - measuredTime).TotalMilliseconds > _timeFrame);
        }

        public bool Initialized { get; private set; }

        public void Initialize(int statisticTimeFrame)
        {
            _timeFrame = statisticTimeFrame;
            Initialized = true;
        }

        public IList<TPayload> GetStatisticAsOf(DateTime asOfDateTime)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_lock)
            {
                // Stops at the first entry still inside the window, relying on stamp order; with a
                // 60000 ms window, a 61 s old entry is dequeued and a 59 s old one ends the loop.
                while (!_statisticsQueue.IsEmpty() && TransmissionTimeValueOutdated(asOfDateTime, _statisticsQueue.Peek().Item1))
                {
                    _statisticsQueue.Dequeue();
                }

                return _statisticsQueue.Select(x => x.Item2).OrderBy(x => x).ToList();
            }
        }

        public void Enqueue(TPayload value)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            lock (_lock)
            {
                _statisticsQueue.Enqueue(new Tuple<DateTime, TPayload>(DateTime.UtcNow, value));
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _statisticsQueue.Clear();
            }
        }
    }
}
