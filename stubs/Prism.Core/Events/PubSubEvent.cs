// Stands in for Prism's Prism.Events.PubSubEvent and PubSubEvent<TPayload> (package Prism.Core, not served here).
using System;
using System.Linq;

namespace Prism.Events
{
    /// <summary>
    /// An event without payload. Subscribers are held weakly unless keepSubscriberReferenceAlive is true.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive) =>
            Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            return InternalSubscribe(EventSubscriptions.Create(threadOption, actionReference, null, SynchronizationContext));
        }

        public virtual void Publish()
        {
            InternalPublish();
        }

        public virtual void Unsubscribe(Action subscriber)
        {
            lock (Subscriptions)
            {
                var subscription = Subscriptions.OfType<EventSubscription>()
                    .FirstOrDefault(candidate => candidate.ActionReference.TargetEquals(subscriber));
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }
        }

        public virtual bool Contains(Action subscriber)
        {
            lock (Subscriptions)
            {
                return Subscriptions.OfType<EventSubscription>().Any(candidate => candidate.ActionReference.TargetEquals(subscriber));
            }
        }
    }

    /// <summary>
    /// An event with a payload of type TPayload. Subscribers are held weakly unless
    /// keepSubscriberReferenceAlive is true; a filter, when given, decides per payload whether
    /// the subscriber is called.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) =>
            Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive) =>
            Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);

        public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter) =>
            Subscribe(action, ThreadOption.PublisherThread, false, filter);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive,
            Predicate<TPayload> filter)
        {
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            var filterReference = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive);
            return InternalSubscribe(EventSubscriptions.Create(threadOption, actionReference, filterReference, SynchronizationContext));
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                var subscription = Subscriptions.OfType<EventSubscription>()
                    .FirstOrDefault(candidate => candidate.ActionReference.TargetEquals(subscriber));
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                return Subscriptions.OfType<EventSubscription>().Any(candidate => candidate.ActionReference.TargetEquals(subscriber));
            }
        }
    }

    internal static class EventSubscriptions
    {
        internal static IEventSubscription Create(ThreadOption threadOption, DelegateReference actionReference,
            DelegateReference filterReference, System.Threading.SynchronizationContext context)
        {
            switch (threadOption)
            {
                case ThreadOption.BackgroundThread:
                    return new BackgroundEventSubscription(actionReference, filterReference);
                case ThreadOption.UIThread:
                    // This stub creates a UIThread subscription even when context is null. Prism's
                    // PubSubEvent throws InvalidOperationException in that case, because such a
                    // subscription needs the synchronization context captured when the event
                    // aggregator was built on the UI thread.
                    return new DispatcherEventSubscription(actionReference, filterReference, context);
                default:
                    return new EventSubscription(actionReference, filterReference);
            }
        }
    }
}
