// Missing piece of the vendored DDS library: the untyped base of the data readers. It mirrors
// AnyDataWriter: status and QoS access through the native reader, untyped reads through
// SelectorUntyped, and the reader events, whose native listener is installed only while at least
// one handler is attached.
using System;
using System.Collections.Generic;
using Omg.Dds.Core;
using Omg.Dds.Subscription;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Utility;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// A data reader whose sample type is not known at compile time.
    /// </summary>
    public abstract class AnyDataReader : Entity
    {
        /// <summary>
        /// Tracks which statuses have handlers; the event accessors and ResetEvents change it
        /// under Lock(), together with the delegate fields.
        /// </summary>
        private ListenerManager<NativeDataReader> listenerManager =
            new ListenerManager<NativeDataReader>();

        private protected AnyDataReader()
        {
        }

        /// <summary>The topic, content-filtered topic or builtin topic this reader reads.</summary>
        public abstract ITopicDescription TopicDescription { get; }

        /// <summary>The subscriber to which this reader belongs.</summary>
        public abstract Subscriber Subscriber { get; }

        internal NativeDataReader Native { get; private protected set; }

        internal override NativeEntity NativeEntity => Native;

        public DataReaderQos Qos
        {
            get => Native.Qos;
            set => Native.Qos = value.NotNull();
        }

        public SubscriptionMatchedStatus SubscriptionMatchedStatus => Native.SubscriptionMatchedStatus;

        public LivelinessChangedStatus LivelinessChangedStatus => Native.LivelinessChangedStatus;

        public RequestedDeadlineMissedStatus RequestedDeadlineMissedStatus => Native.RequestedDeadlineMissedStatus;

        public RequestedIncompatibleQosStatus RequestedIncompatibleQosStatus => Native.RequestedIncompatibleQosStatus;

        public SampleLostStatus SampleLostStatus => Native.SampleLostStatus;

        public SampleRejectedStatus SampleRejectedStatus => Native.SampleRejectedStatus;

        public DataReaderCacheStatus DataReaderCacheStatus => Native.DataReaderCacheStatus;

        public DataReaderProtocolStatus DataReaderProtocolStatus => Native.DataReaderProtocolStatus;

        /// <summary>Handles of the publications currently matched with this reader.</summary>
        public IEnumerable<InstanceHandle> MatchedPublications => Native.GetMatchedPublications();

        public PublicationBuiltinTopicData GetMatchedPublicationData(in InstanceHandle publicationHandle)
        {
            return Native.GetMatchedPublicationData(publicationHandle);
        }

        public ParticipantBuiltinTopicData GetMatchedPublicationParticipantData(in InstanceHandle publicationHandle)
        {
            return Native.GetMatchedPublicationParticipantData(publicationHandle);
        }

        public bool IsMatchedPublicationAlive(in InstanceHandle publicationHandle)
        {
            return Native.IsMatchedPublicationAlive(publicationHandle);
        }

        /// <summary>
        /// Blocks until all historical data is received or the wait times out.
        /// </summary>
        public void WaitForHistoricalData(in Duration maxWait)
        {
            Native.WaitForHistoricalData(maxWait);
        }

        public void AcknowledgeAll()
        {
            Native.AcknowledgeAll();
        }

        public void AcknowledgeSample(SampleInfo sampleInfo)
        {
            Native.AcknowledgeSample(sampleInfo.NotNull());
        }

        /// <summary>Deletes the read and query conditions created on this reader.</summary>
        public void DisposeContainedEntities()
        {
            Native.DeleteReadConditions();
        }

        /// <summary>A condition triggered while samples in the given states are available.</summary>
        public ReadCondition CreateReadCondition(DataState state)
        {
            return new ReadCondition(this, state);
        }

        /// <summary>A read condition that also filters the samples by a query.</summary>
        public QueryCondition CreateQueryCondition(Filter query, DataState state)
        {
            return new QueryCondition(this, query.NotNull(), state);
        }

        /// <summary>Starts an untyped read or take; the selector narrows which samples.</summary>
        public SelectorUntyped SelectUntyped() => new SelectorUntyped(this);

        /// <summary>Takes all available samples, as objects.</summary>
        public LoanedSamples<object> TakeUntyped() => SelectUntyped().Take();

        /// <summary>Reads all available samples, as objects.</summary>
        public LoanedSamples<object> ReadUntyped() => SelectUntyped().Read();

        internal LoanedSamples<object> ReadOrTake(SelectorUntyped selector, bool take)
        {
            return ReadOrTake<object>(selector, take);
        }

        /// <summary>
        /// Reads or takes with the selector's states, limit, instance and condition; the result
        /// holds a loan that Dispose returns.
        /// </summary>
        private protected LoanedSamples<TSample> ReadOrTake<TSample>(SelectorBase selector, bool take)
        {
            var nativeSamples = Native.ReadOrTake<TSample>(
                (int)selector.State.Sample,
                (int)selector.State.View,
                (int)selector.State.Instance,
                selector.MaxSamples,
                selector.instanceHandle,
                selector.isNextInstance,
                selector.Condition?.Native,
                take);
            return new LoanedSamples<TSample>(Native, nativeSamples);
        }

        private event SubscriptionMatchedEventHandler SubscriptionMatchedImpl;

        private event DataAvailableEventHandler DataAvailableImpl;

        private event LivelinessChangedEventHandler LivelinessChangedImpl;

        private event RequestedDeadlineMissedEventHandler RequestedDeadlineMissedImpl;

        private event RequestedIncompatibleQosEventHandler RequestedIncompatibleQosImpl;

        private event SampleLostEventHandler SampleLostImpl;

        private event SampleRejectedEventHandler SampleRejectedImpl;

        public event SubscriptionMatchedEventHandler SubscriptionMatched
        {
            add
            {
                using (Lock())
                {
                    SubscriptionMatchedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SubscriptionMatched);
                }
            }
            remove
            {
                using (Lock())
                {
                    SubscriptionMatchedImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (SubscriptionMatchedImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.SubscriptionMatched);
                    }
                }
            }
        }

        public event DataAvailableEventHandler DataAvailable
        {
            add
            {
                using (Lock())
                {
                    DataAvailableImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.DataAvailable);
                }
            }
            remove
            {
                using (Lock())
                {
                    DataAvailableImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (DataAvailableImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.DataAvailable);
                    }
                }
            }
        }

        public event LivelinessChangedEventHandler LivelinessChanged
        {
            add
            {
                using (Lock())
                {
                    LivelinessChangedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.LivelinessChanged);
                }
            }
            remove
            {
                using (Lock())
                {
                    LivelinessChangedImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (LivelinessChangedImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.LivelinessChanged);
                    }
                }
            }
        }

        public event RequestedDeadlineMissedEventHandler RequestedDeadlineMissed
        {
            add
            {
                using (Lock())
                {
                    RequestedDeadlineMissedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.RequestedDeadlineMissed);
                }
            }
            remove
            {
                using (Lock())
                {
                    RequestedDeadlineMissedImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (RequestedDeadlineMissedImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.RequestedDeadlineMissed);
                    }
                }
            }
        }

        public event RequestedIncompatibleQosEventHandler RequestedIncompatibleQos
        {
            add
            {
                using (Lock())
                {
                    RequestedIncompatibleQosImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.RequestedIncompatibleQos);
                }
            }
            remove
            {
                using (Lock())
                {
                    RequestedIncompatibleQosImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (RequestedIncompatibleQosImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.RequestedIncompatibleQos);
                    }
                }
            }
        }

        public event SampleLostEventHandler SampleLost
        {
            add
            {
                using (Lock())
                {
                    SampleLostImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SampleLost);
                }
            }
            remove
            {
                using (Lock())
                {
                    SampleLostImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (SampleLostImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.SampleLost);
                    }
                }
            }
        }

        public event SampleRejectedEventHandler SampleRejected
        {
            add
            {
                using (Lock())
                {
                    SampleRejectedImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.SampleRejected);
                }
            }
            remove
            {
                using (Lock())
                {
                    SampleRejectedImpl -= value;
                    // The native status is disabled only when the last handler is gone.
                    if (SampleRejectedImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, StatusMask.SampleRejected);
                    }
                }
            }
        }

        public override void ResetEvents(StatusMask eventsToRemove = StatusMask.All)
        {
            using (Lock())
            {
                listenerManager.ResetMask(Native, eventsToRemove);

                if (eventsToRemove.HasFlag(StatusMask.SubscriptionMatched))
                {
                    SubscriptionMatchedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataAvailable))
                {
                    DataAvailableImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.LivelinessChanged))
                {
                    LivelinessChangedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.RequestedDeadlineMissed))
                {
                    RequestedDeadlineMissedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.RequestedIncompatibleQos))
                {
                    RequestedIncompatibleQosImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.SampleLost))
                {
                    SampleLostImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.SampleRejected))
                {
                    SampleRejectedImpl = null;
                }
            }
        }

        internal void InvokeSubscriptionMatched(SubscriptionMatchedStatus status)
        {
            SubscriptionMatchedImpl?.Invoke(this, status);
        }

        internal void InvokeDataAvailable()
        {
            DataAvailableImpl?.Invoke(this);
        }

        internal void InvokeLivelinessChanged(LivelinessChangedStatus status)
        {
            LivelinessChangedImpl?.Invoke(this, status);
        }

        internal void InvokeRequestedDeadlineMissed(RequestedDeadlineMissedStatus status)
        {
            RequestedDeadlineMissedImpl?.Invoke(this, status);
        }

        internal void InvokeRequestedIncompatibleQos(RequestedIncompatibleQosStatus status)
        {
            RequestedIncompatibleQosImpl?.Invoke(this, status);
        }

        internal void InvokeSampleLost(SampleLostStatus status)
        {
            SampleLostImpl?.Invoke(this, status);
        }

        internal void InvokeSampleRejected(SampleRejectedStatus status)
        {
            SampleRejectedImpl?.Invoke(this, status);
        }

        internal static AnyDataReader FromNative(IntPtr nativeReader)
        {
            return NativeEntity.GetManagedEntity<AnyDataReader>(nativeReader, true);
        }
    }
}
