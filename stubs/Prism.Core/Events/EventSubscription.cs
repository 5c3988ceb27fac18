// Stands in for Prism's Prism.Events subscriptions (package Prism.Core, not served here).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    /// <summary>
    /// One subscriber of an event: its action, optional filter, thread option and token.
    /// </summary>
    public interface IEventSubscription
    {
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// The strategy that delivers a publish's arguments to the subscriber, or null when the
        /// subscriber has been collected (the subscription is then removed).
        /// </summary>
        Action<object[]> GetExecutionStrategy();
    }

    /// <summary>
    /// Delivers on the publishing thread, after the filter (if any) accepts the argument.
    /// </summary>
    public class EventSubscription : IEventSubscription
    {
        private readonly DelegateReference _actionReference;
        private readonly DelegateReference _filterReference;

        public EventSubscription(DelegateReference actionReference, DelegateReference filterReference)
        {
            _actionReference = actionReference ?? throw new ArgumentNullException(nameof(actionReference));
            _filterReference = filterReference;
        }

        public SubscriptionToken SubscriptionToken { get; set; }

        public DelegateReference ActionReference => _actionReference;

        public Action<object[]> GetExecutionStrategy()
        {
            var action = _actionReference.Target;
            if (action == null)
            {
                return null;
            }

            Delegate filter = null;
            if (_filterReference != null)
            {
                filter = _filterReference.Target;
                if (filter == null)
                {
                    return null;
                }
            }

            return arguments =>
            {
                var argument = arguments != null && arguments.Length > 0 ? arguments[0] : null;
                if (filter == null || (bool)filter.DynamicInvoke(argument))
                {
                    InvokeAction(action, argument);
                }
            };
        }

        protected virtual void InvokeAction(Delegate action, object argument)
        {
            Execute(action, argument);
        }

        internal static void Execute(Delegate action, object argument)
        {
            switch (action)
            {
                case Action plainAction:
                    plainAction();
                    break;
                default:
                    try
                    {
                        action.DynamicInvoke(argument);
                    }
                    catch (System.Reflection.TargetInvocationException exception) when (exception.InnerException != null)
                    {
                        // The subscriber's own exception is rethrown with its stack, as a direct call would.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Delivers on a thread-pool thread.
    /// </summary>
    public class BackgroundEventSubscription : EventSubscription
    {
        public BackgroundEventSubscription(DelegateReference actionReference, DelegateReference filterReference)
            : base(actionReference, filterReference)
        {
        }

        protected override void InvokeAction(Delegate action, object argument)
        {
            Task.Run(() => Execute(action, argument));
        }
    }

    /// <summary>
    /// Delivers through the given synchronization context (posted, so the publisher does not
    /// wait); synchronously when there is no context.
    /// </summary>
    public class DispatcherEventSubscription : EventSubscription
    {
        private readonly SynchronizationContext _context;

        public DispatcherEventSubscription(DelegateReference actionReference, DelegateReference filterReference, SynchronizationContext context)
            : base(actionReference, filterReference)
        {
            _context = context;
        }

        protected override void InvokeAction(Delegate action, object argument)
        {
            if (_context == null)
            {
                Execute(action, argument);
                return;
            }

            _context.Post(_ => Execute(action, argument), null);
        }
    }
}
