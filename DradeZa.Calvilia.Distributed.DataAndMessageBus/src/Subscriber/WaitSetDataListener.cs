using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using System.Threading;
using System.Threading.Tasks;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    using Exception = System.Exception;

    /// <summary>
    ///     Listener uses a thread together with a DataReader and a ReadCondition.
    ///     Upon reaching the Wait-block of the thread, any change that affects the DataReader instance
    ///     will wake-up the thread and it will send a SampleReceived notification.
    /// </summary>
    internal sealed class WaitSetDataListener : IDisposable
    {
        private readonly ILoggingManager _loggingManager;
        private readonly Thread _thread;

        /// <summary>
        ///     The wait set used by the thread.
        /// </summary>
        private readonly WaitSet _waitSet;

        /// <summary>
        ///     A list of registered read conditions - one for every DataReader object
        /// </summary>
        private readonly List<ReadCondition> _readConditions;

        /// <summary>
        ///     Condition used to cancel the thread
        /// </summary>
        private readonly GuardCondition _cancelCondition;

        /// <summary>
        ///     Triggered when data was received.
        ///     Note: This event should be triggered in an asynchronous fashion to avoid slow data-processing to also slow down
        ///     receiving new data. On the other hand, the order in which the data has been received must be respected
        ///     and therefore, the processing should be done in a synchronous fashion like implemented here.
        /// </summary>
        public event EventHandler DataReceived;

        /// <summary>
        ///     Triggered when there was a network error detected, for example timeouts.
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        public WaitSetDataListener(ILoggingManager loggingManager, Renlarex.Dds.Subscription.Subscriber subscriber)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
            Guard.ArgumentNotNull(subscriber, nameof(subscriber));

            _loggingManager = loggingManager;
            _waitSet = new WaitSet();
            _cancelCondition = new GuardCondition();
            // The cancel condition is attached before the thread starts, so Dispose can always
            // wake it.
            _waitSet.AttachCondition(_cancelCondition);
            _readConditions = new List<ReadCondition>();

            // As a background thread it does not keep the process alive. It starts at Lowest until
            // UpdatePriorityIfHigher raises it.
            _thread = new Thread(DoThreadActivity)
                {IsBackground = true, Priority = ThreadPriority.Lowest};
            _thread.Start();
        }

        /// <summary>
        ///     Registers a data-reader to the wait-set and the internal thread, that will wake-up the thread in case
        ///     the data-reader received new data. Data received happens also if the data-reader object is deleted and therefore
        ///     the thread will also terminate.
        /// </summary>
        /// <param name="reader">DataReader to register</param>
        public void RegisterDataReader(AnyDataReader reader)
        {
            // create read condition
            var cond = reader.CreateReadCondition(Omg.Dds.Subscription.DataState.Any);
            _waitSet.AttachCondition(cond);
            _readConditions.Add(cond);
        }

        /// <summary>
        ///     Sets the worker-thread rise to a higher priority if necessary to make sure
        ///     that it does not block the delivery of a message with a higher priority.
        /// </summary>
        public void UpdatePriorityIfHigher(PublicationPriorityKind priority)
        {
            var priorityThread = priority.ToThreadPriority();
            // The priority only rises, never falls. ThreadPriority values are ordered from Lowest
            // to Highest, so the comparison follows that order.
            if (priorityThread > _thread.Priority)
            {
                _thread.Priority = priorityThread;
            }
        }

        private void DoThreadActivity()
        {
            while (true)
            {
                if (Disposed)
                    return;

                try
                {
                    // wait for data
                    foreach (var activeCondition in _waitSet.Wait(Omg.Dds.Core.Duration.Infinite))
                    {
                        // check for the active condition
                        // to trigger possible condition, it is as-well necessary to use the trigger-value
                        // because at startup, all read-conditions are trigger because of the on-empty history.
                        if (ReferenceEquals(activeCondition, _cancelCondition) && activeCondition.TriggerValue)
                        {
                            // reset cancel condition
                            _cancelCondition.TriggerValue = false;
                            return;
                        }
                        if (_readConditions.Any(rc => ReferenceEquals(rc, activeCondition))
                            && activeCondition.TriggerValue)
                        {
                            // raise event, that data has been received
                            DataReceived?.Invoke(this, new EventArgs());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception does not end the thread. It is logged and reported as a network
                    // error, and the loop waits again.
                    HandleException(ex, "Error on subscriber listener. See inner Exception.");
                }
            }
        }


        private void HandleException(Exception exception, string errorString)
        {
            _loggingManager.StdkFrameworkLoggingApplicationHandler.Warn(exception, errorString);
            OnBusNetworkErrorDetected(
                new BusNetworkErrorEventArgs(errorString));
        }

        /// <summary>
        ///     Handles any bus network error because of timeouts or any DDS exception
        ///     and creates the corresponding event.
        /// </summary>
        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            if (Disposed)
                return;

            var handler = BusNetworkErrorDetected;

            if (handler != null)
            {
                // The handler runs on the thread pool so a slow handler does not hold up the
                // listener thread. DataReceived, in contrast, stays synchronous to keep receive
                // order. The copy taken above means a handler removed meanwhile cannot turn null
                // between the check and the call.
                Task.Run(() => handler.Invoke(this, e));
            }
        }

        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool freeManaged)
        {
            if (Disposed)
                return;

            // This is set before the thread is woken, so the loop's Disposed check ends it and
            // OnBusNetworkErrorDetected raises nothing once shutdown has begun.
            Disposed = true;
            if (freeManaged)
            {
                // Triggering the guard condition wakes the infinite Wait so the thread can see it
                // and return. Without it, Join would wait the full 2000 ms and always time out
                // while no data arrives.
                _cancelCondition.TriggerValue = true;
                // wait for thread to idle
                if (!_thread.Join(2000))
                {
                    _loggingManager.DefaultLoggingApplicationHandler.Warn(
                        "{0} thread is taking too long to finish.", nameof(WaitSetDataListener));
                    // On timeout the conditions and the wait set stay attached and undisposed,
                    // because the thread may still be inside Wait on them.
                    return;
                }
                // ToList takes a copy first, since DetachCondition changes Conditions during the
                // loop.
                foreach (var c in _waitSet.Conditions.ToList())
                {
                    _waitSet.DetachCondition(c);
                }
                _cancelCondition.Dispose();
                _waitSet.Dispose();
            }
        }
    }
}
