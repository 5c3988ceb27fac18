/*
 * Wraps one observer of ping test results so that its owner can forward results to it with OnNext
 * and later remove it. Disposing clears the observer and passes this handle once to the release
 * delegate, which lets the owner find and drop this exact registration. After that, OnNext does
 * nothing and further Dispose calls are no-ops.
 */
using System;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal.PingPong
{
    /// <summary>
    /// Handle to diferenciate registration for observables.
    /// </summary>
    internal class PingResultHandle :
        IDisposable
    {
        private Action<PingResultHandle> _releaseAction;
        private IObserver<PingTestResult> _observer;

        /// <summary>
        /// Initializes a new instance of type <see cref="PingResultHandle"/>.
        /// </summary>
        /// <param name="observer">Observer anbout handle which this class observe.</param>
        /// <param name="releaseAction">Delegate function to invoke when the 
        /// handle is disposed.</param>
        internal PingResultHandle(
            IObserver<PingTestResult> observer,
            Action<PingResultHandle> releaseAction)
        {
            // Both arguments are required, so a handle always starts with an observer and a
            // release delegate.
            Ensure.That(observer, nameof(observer)).IsNotNull();
            Ensure.That(releaseAction, nameof(releaseAction)).IsNotNull();
            
            _observer = observer;
            _releaseAction = releaseAction;
        }

        /// <summary>
        /// Ping received notification to raise to client applications.
        /// </summary>
        /// <param name="pingTestResult">Last ping received.</param>
        public void OnNext(PingTestResult pingTestResult)
        {
            // Once disposed, the observer is null, so later results are dropped silently instead
            // of reaching a released observer.
            _observer?.OnNext(pingTestResult);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        ///  Usual Disposable mechanism implementation.
        /// </summary>
        /// <param name="disposing">Is disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A null release delegate marks the handle as already released, so repeated
                // Dispose calls return here without calling the owner again.
                if (_releaseAction == null) return;
                
                // The observer is cleared before the owner is notified, so a result forwarded
                // during or after release is not delivered.
                _observer = null;
                
                _releaseAction(this);
                _releaseAction = null;
            }
        }
    }
}
