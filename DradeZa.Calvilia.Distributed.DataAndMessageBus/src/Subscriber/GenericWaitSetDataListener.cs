/*
 * Runs a dedicated background thread that blocks on a DDS WaitSet and dispatches reader status
 * changes to registered actions. The WaitSet watches two conditions: the reader's status condition
 * and a guard condition used only to stop the thread. DataAvailable is always wired to a read loop
 * that takes samples, wraps each one in a CalviliaSampleInfo and then calls the user action. Other
 * statuses can be added with RegisterAdditionalAction. Failures are logged and raised as
 * BusNetworkErrorDetected on a separate task, and the thread keeps running until Dispose triggers
 * the guard condition.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    internal sealed class GenericWaitSetDataListener<TTransportType> : IDisposable where TTransportType : class, new()
    {
        /// <summary>
        /// Status-to-action pairs kept in a list. The worker thread runs every entry whose status
        /// bit is set in the reader's StatusChanges.
        /// </summary>
        private readonly IList<KeyValuePair<Renlarex.Dds.Core.Status.StatusMask, System.Action<Renlarex.Dds.Subscription.DataReader<TTransportType>>>> _statusToActionMap;
        private readonly StatusCondition _statusCondition;
        /// <summary>
        /// Taken from the reader's resource limits. A take that returns exactly this many samples
        /// is treated as a sign that more may be waiting.
        /// </summary>
        private readonly int _maxSamplesPerRead;
        private readonly ILoggingManager _loggingManager;
        private readonly DataReader<TTransportType> _reader;
        private readonly GuardCondition _cancelCondition;
        private readonly WaitSet _waitSet;
        private readonly Thread _thread;
        private bool _disposed;
        public GenericWaitSetDataListener(ILoggingManager loggingManager,
            Action<CalviliaSampleInfo, TTransportType> onDataUpdatedAction,
            DataReader<TTransportType> reader, PublicationPriorityKind priority)
        {
            _loggingManager = loggingManager;
            _reader = reader;
            var readerQos = _reader.Qos;
            _maxSamplesPerRead = readerQos.ReaderResourceLimits.MaxSamplesPerRead;

            _statusToActionMap = new List<KeyValuePair<StatusMask, System.Action<Renlarex.Dds.Subscription.DataReader<TTransportType>>>>();
            _waitSet = new WaitSet();
            _cancelCondition = new GuardCondition();
            // The thread is created before the conditions are attached but is started only at the
            // end of the constructor, so the DataAvailable action is registered before the first
            // wait.
            _thread = new Thread(DoThreadActivity)
            {
                IsBackground = true,
                Priority = priority.ToThreadPriority()
            };

            _statusCondition = _reader.StatusCondition;
            _waitSet.AttachCondition(_statusCondition);
            _waitSet.AttachCondition(_cancelCondition);

            // Enables only DataAvailable at first; RegisterAdditionalAction ORs further bits into
            // this mask.
            _statusCondition.EnabledStatuses = StatusMask.DataAvailable;
            _statusToActionMap.Add(new KeyValuePair<StatusMask, System.Action<Renlarex.Dds.Subscription.DataReader<TTransportType>>>(StatusMask.DataAvailable, 
                aReader => OnReadConditionEnabled(aReader, onDataUpdatedAction)));
            Start();
        }

        /// <summary>
        /// Throws InvalidOperationException for DataAvailable, which the constructor already
        /// registers, and for any status already in the list. Otherwise it stores the action and
        /// enables that status on the condition.
        /// </summary>
        public void RegisterAdditionalAction(StatusMask triggerStatus,
            System.Action<Renlarex.Dds.Subscription.DataReader<TTransportType>> statusAction)
        {
            if (triggerStatus == StatusMask.DataAvailable)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "{0} is already added by default and cannot be provided in the additional actions.", StatusMask.DataAvailable));
            }

            if (_statusToActionMap.Any(oneItem => oneItem.Key == triggerStatus))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "{0} cannot be added twice to the list.", triggerStatus.ToString()));
            }

            _statusToActionMap.Add(new KeyValuePair<StatusMask, System.Action<Renlarex.Dds.Subscription.DataReader<TTransportType>>>(triggerStatus, statusAction));
            _statusCondition.EnabledStatuses |= triggerStatus;
        }

        private void Start()
        {
            _thread.Start();
        }

        /// <summary>
        /// Loops until the cancel guard fires or _disposed is seen. An exception in one pass is
        /// reported through HandleException, and the loop then waits again instead of ending the
        /// thread.
        /// </summary>
        private void DoThreadActivity()
        {
            while (true)
            {
                try
                {
                    if (_disposed)
                    {
                        break;
                    }

                    // Blocks with no timeout, so only a triggered status or the cancel guard
                    // condition wakes the thread.
                    var activeConditionList = _waitSet.Wait(Omg.Dds.Core.Duration.Infinite);

                    foreach (var oneCondition in activeConditionList)
                    {
                        if (oneCondition == _cancelCondition && oneCondition.TriggerValue)
                        {
                            // The guard is reset before returning, so the condition is not left
                            // triggered.
                            _cancelCondition.TriggerValue = false;
                            return;
                        }

                        if (oneCondition == _statusCondition && oneCondition.TriggerValue)
                        {
                            // Status bits are read from the reader for each entry. Several actions
                            // can run in one wake-up when several enabled statuses changed.
                            foreach (var oneStatusAndAction in _statusToActionMap.Where(oneStatusAndCondition => (_reader.StatusChanges & oneStatusAndCondition.Key) != 0))
                            {
                                oneStatusAndAction.Value(_reader);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    HandleException(_reader, e, "Message of topic {0} was not handled correctly. See inner Exception.");
                }
            }
        }

        /// <summary>
        /// Takes samples in batches until a batch is smaller than _maxSamplesPerRead or the
        /// listener is disposed. Example: with a limit of 32, a take of 32 samples triggers another
        /// take, while a take of 5 ends the loop.
        /// </summary>
        private void OnReadConditionEnabled(DataReader<TTransportType> reader, Action<CalviliaSampleInfo, TTransportType> onDataUpdatedAction)
        {
            int actualSamples = 0;
            do
            {
                // Local list is needed to free loans as fast as possible
                // https://community.renlarex.com/best-practice/ensure-proper-use-read-and-take-apis-prevent-inconsistent-state-middleware-possibly-resources
                var samples = new List<CalviliaSampleInfo>();
                
                try
                {
                    Thread.BeginThreadAffinity();
                    // Disposing the taken collection at the end of the try block returns it before
                    // any user action runs.
                    using var samplesToProcess = reader.Select().Take();
                    foreach (var oneSample in samplesToProcess)
                    {
                        var dataSample = new TTransportType();

                        if (oneSample.Info.ValidData)
                        {
                            // A valid sample is built by passing the middleware data to a
                            // TTransportType constructor. This needs a public constructor that
                            // accepts that data type, or CreateInstance throws.
                            dataSample = (TTransportType)Activator.CreateInstance(typeof(TTransportType), oneSample.Data);
                        }
                        else
                        {
                            // A sample without valid data carries only its instance handle, so the
                            // key fields are filled into a default instance from that handle.
                            var h = oneSample.Info.InstanceHandle;
                            _reader.GetKeyValue(dataSample, ref h);
                        }

                        samples.Add(new CalviliaSampleInfo(dataSample, oneSample.Info, reader));
                    }
                }
                finally
                {
                    Thread.EndThreadAffinity();
                }

                actualSamples = samples.Count;
                // User actions run after the take is finished. An exception from one action is
                // reported, and the remaining samples are still delivered unless disposal has
                // started.
                for (int i = 0; i < actualSamples && !_disposed; i++)
                {
                    var data = (TTransportType)samples[i].Sample;
                    try
                    {
                        onDataUpdatedAction(samples[i], data);
                    }
                    catch (System.Exception e)
                    {
                        HandleException(reader, e, "User action on topic {0} update threw an exception. See inner Exception.");
                    }
                }
            } while (actualSamples == _maxSamplesPerRead && !_disposed);
        }

        /// <summary>
        /// Uses the topic name from the reader's description, or "unknown topic", both as the log
        /// argument and to format the error event text.
        /// </summary>
        private void HandleException(AnyDataReader reader, System.Exception exception, string errorString)
        {
            var topicDescription = reader.TopicDescription;
            string type = "unknown topic";
            if (topicDescription != null)
            {
                type = topicDescription.Name;
            }

            _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(exception, errorString, type);
            OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(string.Format(CultureInfo.CurrentCulture, errorString, type)));
        }

        /// <summary>
        /// Triggers the guard to wake the worker and waits up to 500 ms for it. The WaitSet is
        /// detached and disposed only if the thread ended in time; otherwise only a warning is
        /// logged. _disposed is set last, after the guard is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _cancelCondition.TriggerValue = true;

            if (!_thread.Join(500))
            {
                _loggingManager.DefaultLoggingApplicationHandler.Warn("{0} thread is taking too long to finish.", nameof(GenericWaitSetDataListener<TTransportType>));
            }
            else
            {
                _waitSet.DetachCondition(_cancelCondition);
                _waitSet.DetachCondition(_statusCondition);
                _waitSet.Dispose();
            }

            _cancelCondition?.Dispose();
            _disposed = true;
        }

        public event System.EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;
        /// <summary>
        /// Does nothing after disposal. Handlers run on a thread-pool task, so a slow or throwing
        /// handler does not block the worker thread.
        /// </summary>
        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            var handler = BusNetworkErrorDetected;
            if (handler != null)
            {
                Task.Run(() => handler(this, e));
            }
        }
    }
}
