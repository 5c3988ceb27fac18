/*
 * Delivers the results of one ping to any number of observers. The constructor subscribes to a
 * base observable of results, and each result is fanned out to the PingResultHandle wrappers kept
 * in a list guarded by _syncRoot. The first Subscribe also invokes the send action, so the ping
 * goes out once and later subscribers share its results. Delivery works on a snapshot taken under
 * the lock and logs observer exceptions. Dispose detaches from the base observable, disposes every
 * handle and makes later Subscribe calls throw.
 */
namespace DradeZa.Feed.Services.Internal.PingPong
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EnsureThat;
    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Feed.Infrastructure.Models;
    using DradeZa.Calvilia.Base.Logging.Interface;

    internal class PingResultObservable : IPingResultObservable
    {
        private readonly Action _sendPing;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IList<PingResultHandle> _handles;

        /// <summary>
        /// Read and set only under _syncRoot, so concurrent first subscribers still trigger the
        /// send exactly once.
        /// </summary>
        private bool _pingSent;
        /// <summary>
        /// Dispose sets _isDisposing before taking the lock, so OnNext and Subscribe start refusing
        /// work as soon as disposal begins.
        /// </summary>
        private bool _isDisposing;
        private bool _isDisposed;
        private IDisposable _rootHandle;

        internal PingResultObservable(
            Action sendPing,
            IObservable<PingTestResult> baseObservable,
            ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(sendPing, nameof(sendPing)).IsNotNull();
            Ensure.That(baseObservable, nameof(baseObservable)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            _sendPing = sendPing;
            _loggingApplicationHandler = loggingApplicationHandler;
            // The private OnNext is subscribed as an action; the subscription is kept so Dispose
            // can detach from the base observable.
            _rootHandle = baseObservable.Subscribe(OnNext);
            _handles = new List<PingResultHandle>();
        }

        private readonly object _syncRoot = new object();

        private void OnNext(PingTestResult pingTestResult)
        {
            if (_isDisposing || _isDisposed)
            {
                return;
            }

            PingResultHandle[] handlesArr = null;
            lock (_syncRoot)
            {
                // Delivery runs on this copy outside the lock, so observers may subscribe or
                // release handles while results are being delivered.
                handlesArr = _handles.ToArray();
            }

            foreach (var handle in handlesArr)
            {
                try
                {
                    handle?.OnNext(pingTestResult);
                }
                catch (Exception e)
                {
                    _loggingApplicationHandler.Error(e);
                }
            }
        }

        private IDisposable CreateHandle(IObserver<PingTestResult> observer)
        {
            lock (_syncRoot)
            {
                // ReleaseHandle is passed to each handle; when called, it removes that handle from
                // _handles under the lock.
                var handle = new PingResultHandle(observer, ReleaseHandle);
                _handles.Add(handle);
                return handle;
            }
        }

        private void ReleaseHandle(PingResultHandle handle)
        {
            lock (_syncRoot)
            {
                _handles.Remove(handle);
            }
        }

        /// <summary>
        /// Subscription to Observer.
        /// </summary>
        /// <param name="observer"> Observer of the event. </param>
        /// <returns> IDisposable Current handle state of Subscription. </returns>
        public IDisposable Subscribe(IObserver<PingTestResult> observer)
        {
            if (_isDisposing || _isDisposed)
            {
                throw new InvalidOperationException("Subscribe and already disposed observable.");
            }

            lock (this._syncRoot)
            {
                var handle = CreateHandle(observer);
                // Only the first subscriber sends the ping. The handle is added first, and OnNext
                // must take _syncRoot to build its snapshot, so a reply raised on another thread
                // while this lock is held waits, then reaches this observer.
                if (!_pingSent)
                {
                    _sendPing();
                    _pingSent = true;
                }
                
                return handle;
            }
        }

        public void Dispose()
        {
            _isDisposing = true;

            lock (_syncRoot)
            {
                if (_isDisposed)
                {
                    return;
                }

                _rootHandle?.Dispose();
                _rootHandle = null;

                if (_handles != null)
                {
                    // Iterates a copy so that _handles can change while the handles are being
                    // disposed.
                    foreach (var handle in _handles.ToList())
                    {
                        handle?.Dispose();
                    }
                }

                _isDisposed = true;
            }
        }
    }
}
