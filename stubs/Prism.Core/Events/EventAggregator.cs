// Stands in for Prism's Prism.Events.IEventAggregator and EventAggregator (package Prism.Core, not served here).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        /// <summary>
        /// Returns the single instance of the event type held by this aggregator, creating it on first use.
        /// </summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Holds one instance per event type. The synchronization context current when the aggregator
    /// is built (the UI thread's, in a client) is handed to every event for UIThread subscribers.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existingEvent))
                {
                    existingEvent = new TEventType { SynchronizationContext = _synchronizationContext };
                    _events[typeof(TEventType)] = existingEvent;
                }

                return (TEventType)existingEvent;
            }
        }
    }
}
