/*
 * Tracks peer bus network managers announced on the built-in DCPSParticipant topic of one DDS
 * participant and forwards their changes to a callback on a background thread. The constructor
 * finds the built-in participant reader and attaches a listener. The listener's callback updates a
 * state table keyed by instance handle under _interfaceLock, asks the acceptance predicate about
 * new peers, and queues updates and departures. NotificationWork drains that queue and calls the
 * update delegate, woken by _notificationEvent. Dispose raises the flag, releases the listener and
 * wakes the worker so it can leave its loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using SystemException = System.Exception;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    /// <summary>
    /// Handles internal actions required to manage different network aspect of the CALVILIA Bus network manager.
    /// </summary>
    internal sealed class ParticipantTopicHandler : IDisposable
    {
        /// <summary>
        /// The interface lock object.
        /// </summary>
        private readonly object _interfaceLock;

        /// <summary>
        /// Guards _busManagerStates on its own; every write to the table in this class also happens
        /// inside _interfaceLock.
        /// </summary>
        private readonly object _busManagerStatesLockObject = new object();

        private readonly ILoggingManager _loggingManager;

        /// <summary>
        /// Holds only peers that the predicate accepted. An entry is removed once its instance is
        /// no longer alive or a null sample arrives.
        /// </summary>
        private readonly Dictionary<InstanceHandle, BusNetworkManagerState> _busManagerStates;

        /// <summary>
        /// Not readonly because Dispose sets it to null after releasing it.
        /// </summary>
        private ParticipantDataListener _listener;

        private readonly PeerBusNetworkManagerAcceptancePredicate _busNetworkManagerPeerAcceptanceDelegate;

        private readonly Action<CalviliaSampleInfo, ParticipantBuiltinTopicData, SerializedBusNetworkManagerMetadata>
            _busNetworkManagerParticipantDataUpdatedDelegate;

        /// <summary>
        /// The _notification queue
        /// </summary>
        private readonly ConcurrentQueue<BusNetworkStatusNotificationWorkItem> _notificationQueue;

        /// <summary>
        /// The _notification thread
        /// </summary>
        private readonly Thread _notificationThread;


        /// <summary>
        /// A flag indicating whether or not this adapter has been disposed yet.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _worker available
        /// </summary>
        private AutoResetEvent _notificationEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParticipantTopicHandler" /> class.
        /// </summary>
        /// <param name="loggingManager">The logging manager.</param>
        /// <param name="busManagerName">Name of the bus manager.</param>
        /// <param name="participant">The participant.</param>
        /// <param name="peerAcceptanceDelegate">The indirect acceptance delegate.</param>
        /// <param name="participantDataUpdatedDelegate">The participant data updated delegate.</param>
        public ParticipantTopicHandler(ILoggingManager loggingManager,
            string busManagerName,
            DomainParticipant participant,
            PeerBusNetworkManagerAcceptancePredicate peerAcceptanceDelegate,
            Action<CalviliaSampleInfo, ParticipantBuiltinTopicData, SerializedBusNetworkManagerMetadata>
                participantDataUpdatedDelegate)
        {
            Guard.ArgumentNotNull(participant, "participant");
            _loggingManager = loggingManager;
            _busNetworkManagerPeerAcceptanceDelegate = peerAcceptanceDelegate;
            _busNetworkManagerParticipantDataUpdatedDelegate = participantDataUpdatedDelegate;
            _interfaceLock = new object();

            _busManagerStates = new Dictionary<InstanceHandle, BusNetworkManagerState>();

            _notificationQueue = new ConcurrentQueue<BusNetworkStatusNotificationWorkItem>();

            _notificationEvent = new AutoResetEvent(false);
            // A background thread, so it does not keep the process alive. It is started before the
            // reader lookups below.
            _notificationThread = new Thread(NotificationWork) {IsBackground = true};
            _notificationThread.Start();

            Renlarex.Dds.Subscription.Subscriber builtinSubscriber = participant.BuiltinSubscriber;
            // When there is no built-in subscriber, the constructor throws a BusNetworkException
            // whose message names the domain and the DCPSParticipant topic and gives
            // get_builtin_subscriber as the failed call.
            if (builtinSubscriber == null)
            {
                var exContext = new DdsExceptionContext(busManagerName, participant.DomainId, participant,
                    "DCPSParticipant");
                throw new BusNetworkException(exContext,
                    ExceptionHandlerExtension.GetSanitizedMessage(exContext, "get_builtin_subscriber"));
            }

            DataReader<ParticipantBuiltinTopicData> participantDataReader =
                builtinSubscriber.LookupDataReader<ParticipantBuiltinTopicData>("DCPSParticipant");
            if (participantDataReader == null)
            {
                var exContext = new DdsExceptionContext(busManagerName, participant.DomainId, builtinSubscriber,
                    "DCPSParticipant");
                throw new BusNetworkException(exContext,
                    ExceptionHandlerExtension.GetSanitizedMessage(exContext, "lookup_datareader"));
            }
            // The listener passes the reader's samples to OnParticipantDataDataUpdatedAction. It
            // is kept in a field so that Dispose can release it.
            _listener = new ParticipantDataListener(_loggingManager,
                OnParticipantDataDataUpdatedAction, participantDataReader);
        }

        /// <summary>
        /// Adds to notification queue.
        /// </summary>
        /// <param name="sampleInfo">The sample information.</param>
        /// <param name="data">The data.</param>
        /// <param name="peerMetada">The peer metadata.</param>
        private void AddToNotificationQueue(CalviliaSampleInfo sampleInfo, ParticipantBuiltinTopicData data,
            SerializedBusNetworkManagerMetadata peerMetada)
        {
            _notificationQueue.Enqueue(new BusNetworkStatusNotificationWorkItem
            {
                SampleInfo = sampleInfo, ParticipantData = data, PeerMetada = peerMetada
            });
            // An AutoResetEvent stays signalled until a wait consumes it. Items queued while the
            // worker is already draining are therefore still picked up on its next pass.
            _notificationEvent.Set();
        }

        /// <summary>
        /// Notifications the work.
        /// </summary>
        private void NotificationWork()
        {
            while (!_disposed)
            {
                BusNetworkStatusNotificationWorkItem entry;

                Boolean dequed;

                // Drains every queued item before waiting again. For example, three items queued
                // behind one Set are all delivered in the same pass.
                do
                {
                    dequed = _notificationQueue.TryDequeue(out entry);

                    if (dequed)
                    {
                        // Runs on the worker thread and outside _interfaceLock, so a slow delegate
                        // does not hold up the DDS listener callback.
                        _busNetworkManagerParticipantDataUpdatedDelegate.Invoke(entry.SampleInfo,
                            entry.ParticipantData, entry.PeerMetada);
                    }
                } while (dequed);

                // Dispose sets this event after raising _disposed, so the wait returns and the
                // while check ends the loop.
                _notificationEvent.WaitOne();
            }
        }

        /// <summary>
        /// Handles the notification of data arrival.
        /// </summary>
        private void OnParticipantDataDataUpdatedAction(CalviliaSampleInfo sampleInfo, ParticipantBuiltinTopicData sample)
        {
            lock (_interfaceLock)
            {
                // Samples that arrive after Dispose are dropped without touching the table or the
                // queue.
                if (_disposed)
                {
                    return;
                }

                Boolean hasValue = _busManagerStates.TryGetValue(sampleInfo.InstanceHandle,
                    out BusNetworkManagerState participantState);

                // A live instance with data counts as a peer appearing or updating. Any other
                // combination, such as an instance no longer alive or a null sample, counts as the
                // peer leaving.
                if (sampleInfo.InstanceState.IsAlive() && sample != null)
                {
                    if (!hasValue)
                    {
                        participantState = new BusNetworkManagerState(_loggingManager, sampleInfo.InstanceHandle);
                    }

                    participantState.ConnectionStatus = ConnectionStatus.Connected;

                    participantState.BusNetworkManagerName = sample.ParticipantName.Name;
                    // User data is decoded as UTF-8 text. When it is empty, a known peer keeps its
                    // earlier SerializedMetaData.
                    if (!sample.UserData.Value.IsNullOrEmpty())
                    {
                        Byte[] serializedMetaDataBytes = sample.UserData.Value.ToArray();

                        participantState.SerializedMetaData = Encoding.UTF8.GetString(serializedMetaDataBytes);
                    }

                    // Only a peer's first sighting goes through the acceptance predicate. A
                    // rejected peer is not stored, so its next live sample is checked again.
                    if (!hasValue)
                    {
                        var peerManagerData = new BusNetworkManagerMetadata(participantState.InstanceHandle,
                            participantState.Metadata, participantState.BusNetworkManagerName);

                        Boolean isAccepted = _busNetworkManagerPeerAcceptanceDelegate.Invoke(peerManagerData);

                        if (isAccepted)
                        {
                            lock (_busManagerStatesLockObject)
                            {
                                _busManagerStates.Add(sampleInfo.InstanceHandle, participantState);
                            }

                            AddToNotificationQueue(sampleInfo, sample, participantState.Metadata);
                        }
                    }
                    else
                    {
                        // For a peer already stored, every update is forwarded without asking the
                        // predicate again.
                        AddToNotificationQueue(sampleInfo, sample, participantState.Metadata);
                    }
                }
                else
                {
                    // Removing a handle that was never stored changes nothing, but the
                    // notification is still queued, with null metadata because participantState
                    // was never found.
                    lock (_busManagerStatesLockObject)
                    {
                        _busManagerStates.Remove(sampleInfo.InstanceHandle);
                    }

                    AddToNotificationQueue(sampleInfo, sample, participantState?.Metadata);
                }
            }
        }


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            lock (_interfaceLock)
            {
                // A second call to Dispose returns here and does nothing more.
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
            }

            // Runs after _disposed is set, so a callback that gets _interfaceLock from now on
            // returns early instead of queueing work.
            _listener.Dispose();
            _listener = null;

            _notificationEvent.Set();
            // Waits at most 500 ms for the worker; if a delegate call is still running, the event
            // is left in place for the worker to finish with.
            if (_notificationThread.Join(500))
            {
                _notificationEvent.Dispose();
                _notificationEvent = null;
            }
        }
    }
}
