// Stands in for Prism's Prism.Events.EventBase (package Prism.Core, not served here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Keeps the subscriptions of one event and runs them on publish. Subscriptions whose
    /// subscriber has been collected are removed when the event is published.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<IEventSubscription> _subscriptions = new List<IEventSubscription>();

        /// <summary>
        /// The context UIThread subscribers are called through; set by the event aggregator.
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        protected ICollection<IEventSubscription> Subscriptions => _subscriptions;

        protected virtual SubscriptionToken InternalSubscribe(IEventSubscription eventSubscription)
        {
            if (eventSubscription == null)
            {
                throw new ArgumentNullException(nameof(eventSubscription));
            }

            eventSubscription.SubscriptionToken = new SubscriptionToken(Unsubscribe);
            lock (_subscriptions)
            {
                _subscriptions.Add(eventSubscription);
            }

            return eventSubscription.SubscriptionToken;
        }

        /// <summary>
        /// Runs every live subscription in subscription order. The list is copied first, so a
        /// subscriber may subscribe or unsubscribe while being called.
        /// </summary>
        protected virtual void InternalPublish(params object[] arguments)
        {
            foreach (var strategy in PruneAndReturnStrategies())
            {
                strategy(arguments);
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                var subscription = _subscriptions.FirstOrDefault(candidate => candidate.SubscriptionToken == token);
                if (subscription != null)
                {
                    _subscriptions.Remove(subscription);
                }
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                return _subscriptions.Any(candidate => candidate.SubscriptionToken == token);
            }
        }

        private List<Action<object[]>> PruneAndReturnStrategies()
        {
            var strategies = new List<Action<object[]>>();
            lock (_subscriptions)
            {
                for (var index = _subscriptions.Count - 1; index >= 0; index--)
                {
                    var strategy = _subscriptions[index].GetExecutionStrategy();
                    if (strategy == null)
                    {
                        _subscriptions.RemoveAt(index);
                    }
                    else
                    {
                        strategies.Insert(0, strategy);
                    }
                }
            }

            return strategies;
        }
    }
}
