/*
 * Wraps one observer subscribed to LateJoinerObservable; it is also the IDisposable that Subscribe
 * returns. The observable pushes each payload through OnNext, which forwards it to the wrapped
 * observer and logs any exception instead of rethrowing it. Disposing clears the observer and
 * calls the release callback given at construction, which the owning observable uses to drop the
 * handle from its list.
 */
namespace DradeZa.Feed.Services.Internal.Observable
{
    using System;
    using EnsureThat;
    using DradeZa.Calvilia.Base.Logging.Interface;

    /// <summary>
    ///     Handle between Late-Joiner Observable and Observer.
    /// </summary>
    public class LateJoinerHandle<TContext> : IDisposable
    {
        private System.Action<LateJoinerHandle<TContext>> _releaseAction;
        private System.IObserver<TContext> _lateJoinerObserver;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public LateJoinerHandle(
            System.IObserver<TContext> lateJoinerObserver,
            ILoggingApplicationHandler loggingApplicationHandler,
            System.Action<LateJoinerHandle<TContext>> releaseAction)
        {
            Ensure.That(lateJoinerObserver, nameof(lateJoinerObserver)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            Ensure.That(releaseAction, nameof(releaseAction)).IsNotNull();

            _lateJoinerObserver = lateJoinerObserver;
            _loggingApplicationHandler = loggingApplicationHandler;
            _releaseAction = releaseAction;
        }

        public void OnNext(TContext pingTestResult)
        {
            try
            {
                // Null-conditional because Dispose sets the observer to null, so a payload already
                // in flight when the handle is disposed is silently dropped.
                _lateJoinerObserver?.OnNext(pingTestResult);
            }
            catch (Exception e)
            {
                _loggingApplicationHandler.Error(e, "Error while calling late joined subscription.");
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // A null release action marks a handle that is already disposed, so a second Dispose
            // returns here and the callback runs at most once.
            if (_releaseAction == null)
            {
                return;
            }

            _lateJoinerObserver = null;
            _releaseAction(this);
            _releaseAction = null;
        }
    }
}
