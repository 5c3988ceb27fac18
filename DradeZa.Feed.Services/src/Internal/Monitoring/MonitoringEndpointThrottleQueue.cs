/*
 * Suppresses repeated items for a fixed interval and reports each one when its interval ends.
 * Enqueue adds an item with its own timer unless an equal item, judged by the comparison given to
 * Initialize, is already pending. When the timer fires, the callback removes the entry, disposes
 * the timer and raises ThrottleOver on a thread-pool task. Remove cancels a pending item without
 * raising the event. Once Dispose starts, Enqueue and Remove do nothing and the callback raises no
 * event. One lock guards the list on all these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointThrottleQueue<TQueueItem> : IMonitoringEndpointThrottleQueue<TQueueItem>
    {
        /// <summary>
        /// Pending items, each with the timer that ends its throttle; Enqueue skips items already
        /// present, so each item appears at most once under _equalFunc.
        /// </summary>
        private readonly IList<Tuple<TQueueItem, Timer>> _throttles = new List<Tuple<TQueueItem, Timer>>();
        private readonly object _syncRoot = new object();

        private readonly ILoggingApplicationHandler _loggingHandler;
        private Func<TQueueItem, TQueueItem, bool> _equalFunc;
        /// <summary>
        /// Interval in milliseconds, used as both due time and period of each item's timer.
        /// </summary>
        private int _throttle;

        private bool _isDisposing;
        private bool _isDisposed;

        internal MonitoringEndpointThrottleQueue(ILoggingApplicationHandler loggingHandler)
        {
            Ensure.That(loggingHandler, nameof(loggingHandler)).IsNotNull();

            _loggingHandler = loggingHandler;
        }

        public event EventHandler<TQueueItem> ThrottleOver;

        public bool Initialized { get; private set; }

        public void Initialize(int throttle, Func<TQueueItem, TQueueItem, bool> equalFunc = null)
        {
            _equalFunc = equalFunc ?? ((x, y) => x.Equals(y));
            _throttle = throttle;
            Initialized = true;
        }

        /// <summary>
        /// Linear scan that returns null when nothing matches, which Enqueue and Remove use to tell
        /// whether an item is pending.
        /// </summary>
        private Tuple<TQueueItem, Timer> GetTimer(TQueueItem item)
        {
            return _throttles.FirstOrDefault(x => _equalFunc.Invoke(x.Item1, item));
        }

        private void ThrottleOverCallBack(object state)
        {
            Tuple<TQueueItem, Timer> entry;
            lock (_syncRoot)
            {
                try
                {
                    entry = GetTimer((TQueueItem)state);
                    _throttles.Remove(entry);
                    // Disposing here makes the timer fire once even though it was created with a
                    // period.
                    entry.Item2?.Dispose();

                    if (_isDisposing || _isDisposed)
                    {
                        return;
                    }

                    try
                    {
                        // Handlers run on a separate task, after this callback has released the
                        // lock.
                        Task.Run(() => ThrottleOver?.Invoke(this, entry.Item1));
                    }
                    catch (Exception e)
                    {
                        _loggingHandler.Error(e, "Error on call monitoring throttle queue update.");
                    }
                }
                catch (Exception e)
                {
                    _loggingHandler.Error(e, "Error on handling end of throttle in monitoring queue.");
                }
            }
        }

        public void Enqueue(TQueueItem item)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                try
                {
                    if (_isDisposing || _isDisposed)
                    {
                        return;
                    }

                    // A pending equal item keeps its original timer, so the event fires once per
                    // interval rather than once per call; with a 5000 ms throttle, enqueuing the
                    // same item at 0 s and 3 s raises one event at 5 s.
                    var entry = GetTimer(item);
                    if (entry != null)
                    {
                        return;
                    }

                    _throttles.Add(new Tuple<TQueueItem, Timer>(item, new Timer(ThrottleOverCallBack, item, _throttle, _throttle)));
                }
                catch (Exception e)
                {
                    _loggingHandler.Error(e, "Error while enqueue new item to monitoring throttle queue.");
                }
            }
        }

        public void Remove(TQueueItem item)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            lock (_syncRoot)
            {
                try
                {
                    if (_isDisposing || _isDisposed)
                    {
                        return;
                    }

                    var entry = GetTimer(item);
                    if (entry != null)
                    {
                        entry.Item2.Dispose();
                        _throttles.Remove(entry);
                    }
                }
                catch (Exception e)
                {
                    _loggingHandler.Error(e, "Error while dequeue item from monitoring throttle queue.");
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposing flag is set before the timers are stopped, so a callback waiting on the
        /// lock finds it and raises nothing; later calls return at the first check.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                if (_isDisposed)
                {
                    return;
                }

                if (disposing)
                {
                    lock (_syncRoot)
                    {
                        if (_isDisposing || _isDisposed)
                        {
                            return;
                        }

                        _isDisposing = true;
                    }

                    foreach (var entry in _throttles)
                    {
                        entry.Item2?.Dispose();
                    }

                    _throttles.Clear();
                }

                _isDisposed = true;
            }
        }
    }
}
