/*
 * Multicasts payloads pushed through OnNext to every subscribed observer, each wrapped in a
 * LateJoinerHandle kept in a list guarded by _syncRoot. Subscribe registers the handle and then
 * runs the late-join action with the new observer, both while holding the lock. OnNext takes a
 * snapshot of the list under the lock and delivers outside it, so observers may subscribe or
 * dispose during delivery. Dispose disposes every handle, empties the list and makes later
 * Subscribe calls throw.
 */
namespace DradeZa.Feed.Services.Internal.Observable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EnsureThat;
    using DradeZa.Calvilia.Base.Logging.Interface;

    /// <summary>
    ///     Observable that forwards payloads to its observers and runs a late-join
    ///     action for every new observer.
    /// </summary>
    public class LateJoinerObservable<TPayload> : IObservable<TPayload>, IDisposable
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        /// <summary>
        /// Called once per Subscribe with the new observer while _syncRoot is held, so snapshots in
        /// OnNext, new subscriptions and releases on other threads wait until it returns.
        /// </summary>
        private readonly Action<IObserver<TPayload>> _lateJoinAction;

        public LateJoinerObservable(
            ILoggingApplicationHandler loggingApplicationHandler,
            Action<IObserver<TPayload>> lateJoinAction)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            Ensure.That(lateJoinAction, nameof(lateJoinAction)).IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
            _lateJoinAction = lateJoinAction;
        }
        
        private readonly object _syncRoot = new object();
        /// <summary>
        /// _isDisposing is set when disposal starts and _isDisposed when it ends; here both are
        /// read and written only under _syncRoot.
        /// </summary>
        private bool _isDisposing;
        private bool _isDisposed;

        private readonly IList<LateJoinerHandle<TPayload>> _handles = new List<LateJoinerHandle<TPayload>>();

        public void OnNext(TPayload payload)
        {
            LateJoinerHandle<TPayload>[] handlesArr = null;

            lock (_syncRoot)
            {
                if (_isDisposing || _isDisposed)
                {
                    return;
                }

                // Delivery runs on this copy outside the lock; a handle disposed meanwhile may
                // still be called, but its observer is already null, so nothing reaches it.
                handlesArr = _handles.ToArray();
            }

            foreach (var handle in handlesArr)
            {
                try
                {
                    // LateJoinerHandle.OnNext already logs observer exceptions; this catch only
                    // covers anything that escapes it.
                    handle?.OnNext(payload);
                }
                catch (Exception e)
                {
                    _loggingApplicationHandler.Error(e);
                }
            }
        }

        private IDisposable CreateHandle(IObserver<TPayload> observer)
        {
            lock (_syncRoot)
            {
                // ReleaseHandle becomes the handle's release action, so disposing the returned
                // handle removes it from _handles.
                var handle = new LateJoinerHandle<TPayload>(observer, _loggingApplicationHandler, ReleaseHandle);
                _handles.Add(handle);

                return handle;
            }
        }

        private void ReleaseHandle(LateJoinerHandle<TPayload> handle)
        {
            lock (_syncRoot)
            {
                _handles.Remove(handle);
            }
        }

        public IDisposable Subscribe(IObserver<TPayload> observer)
        {
            lock (_syncRoot)
            {
                if (_isDisposing || _isDisposed)
                {
                    throw new InvalidOperationException("Subscribe and already disposed observable.");
                }
                
                var handle = this.CreateHandle(observer);

                // The handle is already in the list, and a concurrent OnNext cannot take its
                // snapshot until the lock is released, so this observer receives the late-join
                // output before payloads pushed later from other threads.
                _lateJoinAction(observer);

                return handle;
            }
        }

        /// <summary>
        /// Disposes the LateJoinerObservable
        /// </summary>
        /// <remarks>Consider to call it from the parent observable dispose method</remarks>
        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                if (_isDisposing || _isDisposed)
                {
                    return;
                }

                _isDisposing = true;

                if (disposing && _handles != null)
                {
                    // Iterates a copy because each handle's Dispose calls ReleaseHandle, which
                    // removes it from _handles; that call re-enters the lock on the same thread.
                    foreach (var handle in _handles.ToList())
                    {
                        handle?.Dispose();
                    }

                    _handles.Clear();
                }
                _isDisposed = true;
            }
        }
    }
}
