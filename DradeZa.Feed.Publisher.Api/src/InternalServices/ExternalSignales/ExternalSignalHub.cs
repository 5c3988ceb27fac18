/*
 * A small publish/subscribe hub: callers register callbacks for one payload type, and Notify
 * passes each signal context to every callback registered at that moment. The subscription list is
 * only touched under a lock, but callbacks run outside it on the notifying thread. The two derived
 * hubs fix the payload to long and to QuamemexTimecode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EnsureThat;

using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Feed.Timecode.Common;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices.ExternalSignales
{
    internal class InternalSignalHub<T>: IInternalSignalHub<T>
    {
        private readonly object _syncRoot = new object();
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IList<Action<GenericSignalContext<T>>> _subscriptions = new List<Action<GenericSignalContext<T>>>();

        public InternalSignalHub(ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        public void Notify(GenericSignalContext<T> signalContext)
        {
            Ensure.That(signalContext, nameof(signalContext)).IsNotNull();
            IEnumerable<Action<GenericSignalContext<T>>> actionsList;
            lock (_syncRoot)
            {
                // The snapshot lets callbacks subscribe or unsubscribe during a notification
                // without changing the list being enumerated, and keeps the lock from being held
                // while callbacks run.
                actionsList = _subscriptions.ToList();
            }

            foreach (var subscription in actionsList)
            {
                // A throwing callback is logged and the remaining callbacks are still called.
                try
                {
                    subscription(signalContext);
                }
                catch (Exception exception)
                {
                    _loggingApplicationHandler.Error(exception,
                        $"Error while calling subscription of external signal type \" {typeof(T).FullName}\".");
                }
            }
        }

        public void Subscribe(Action<GenericSignalContext<T>> subscription)
        {
            Ensure.That(subscription, nameof(subscription)).IsNotNull();

            lock (_syncRoot)
            {
                // Duplicates are allowed; the same delegate added twice is called twice per
                // Notify.
                _subscriptions.Add(subscription);
            }
        }

        public void Unsubscribe(Action<GenericSignalContext<T>> subscription)
        {
            Ensure.That(subscription, nameof(subscription)).IsNotNull();
            lock (_syncRoot)
            {
                // List.Remove drops only the first equal delegate and does nothing if none
                // matches.
                _subscriptions.Remove(subscription);
            }
        }
    }

    internal class TimeBaseSignalHub : InternalSignalHub<long>, ITimeBaseSignalHub
    {
        public TimeBaseSignalHub(ILoggingApplicationHandler loggingApplicationHandler) : base(loggingApplicationHandler)
        {
        }
    }


    internal class TimeCodeSignalHub: InternalSignalHub<QuamemexTimecode>, ITimeCodeSignalHub
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeCodeSignalHub" /> class.
        /// </summary>
        /// <param name="loggingApplicationHandler">The logging application handler.</param>
        public TimeCodeSignalHub(ILoggingApplicationHandler loggingApplicationHandler) : base(loggingApplicationHandler)
        {
        }
    }
}
