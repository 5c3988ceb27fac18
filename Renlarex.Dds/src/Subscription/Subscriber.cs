/*
 * Wraps a native subscriber entity so callers can create, look up and enumerate data readers,
 * bracket coherent access and subscribe to reader status events. Every reader-creation path builds
 * a DataReader<T> whose constructor reports through an out flag whether the reader should be
 * enabled, and Enable is called only after any pre-enable action has run. The non-generic
 * overloads use reflection to reach the private generic helpers, closing them over the topic's
 * single generic argument. Each public event keeps its handlers in a private backing event under
 * Lock() and tells listenerManager which status bits to add or remove. The internal Invoke methods
 * fire those handlers. Disposal disposes the contained readers before the base entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GenericHelpers = Renlarex.Dds.Core.GenericHelpers;
using Nullable = Renlarex.Utility.Nullable;
using MaybeNullAttribute = Renlarex.Utility.MaybeNullAttribute;

using Renlarex.Dds.Topics;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Subscription;


namespace Renlarex.Dds.Subscription
{
    public sealed class Subscriber : Entity
    {
        /// <summary>
        /// Its only job is to give the private constructor a signature distinct from the internal
        /// one, so the factory methods can build an instance without creating a native subscriber.
        /// </summary>
        private enum CreateFromNativeTag
        {
            Disambiguate,
        }

        /// <summary>
        /// Creates a new native subscriber for the participant with the given QoS, which may be
        /// null. It passes this so that the native side can map back to this managed object.
        /// </summary>
        internal Subscriber(
            Domain.DomainParticipant participant,
            [MaybeNull] SubscriberQos qos)
        {
            DomainParticipant = participant;
            Native = new NativeSubscriber(participant.Native, qos, this);
        }
        
        /// <summary>
        /// Leaves Native unset; the caller must assign it before the object is used, as
        /// CreateImplicitSubscriber and CreateBuiltinSubscriber do right after construction.
        /// </summary>
        private Subscriber(
            Domain.DomainParticipant participant,
            CreateFromNativeTag _)
        {
            DomainParticipant = participant;
        }

        /// <summary>
        /// Attaches to the participant's existing implicit native subscriber instead of creating a
        /// new one.
        /// </summary>
        internal static Subscriber CreateImplicitSubscriber(
            Domain.DomainParticipant participant)
        {
            var subscriber =
                new Subscriber(participant, CreateFromNativeTag.Disambiguate);
            subscriber.Native =
                NativeSubscriber.GetImplicitSubscriber(participant.Native, subscriber);
            return subscriber;
        }

        /// <summary>
        /// Attaches to the participant's builtin native subscriber, whose readers LookupDataReader
        /// resolves through CreateBuiltinReader.
        /// </summary>
        internal static Subscriber CreateBuiltinSubscriber(
            Domain.DomainParticipant participant)
        {
            var subscriber =
                new Subscriber(participant, CreateFromNativeTag.Disambiguate);
            subscriber.Native =
                NativeSubscriber.GetBuiltinSubscriber(participant.Native, subscriber);
            return subscriber;
        }

        /// <summary>
        /// Hides the base member of the same name. It is assigned only by the constructor or the
        /// factory methods.
        /// </summary>
        internal new NativeSubscriber Native { get; private set; }
        /// <summary>
        /// Exposes the same native object through the base class, so Entity-level operations act on
        /// this subscriber.
        /// </summary>
        internal override NativeInterface.Core.NativeEntity NativeEntity { get => Native; }

        public DataReaderQos DefaultDataReaderQos
        {
            get => Native.DefaultDataReaderQos;
            // Null is checked by Nullable.NotNull before reaching the native side. The Qos setter
            // below does the same.
            set => Native.DefaultDataReaderQos = Nullable.NotNull(value);
        }

        public SubscriberQos Qos
        {
            get => Native.Qos;
            set => Native.Qos = Nullable.NotNull(value);
        }

        public Domain.DomainParticipant DomainParticipant { get;  }

        public IEnumerable<AnyDataReader> DataReaders
        {
            // Each read asks the native side again, so the result reflects readers created or
            // disposed since the last read.
            get => Native.GetAllDataReaders();
        }

        /// <summary>
        /// CreateDataReader(ITopicDescription) finds this method by its name string through
        /// reflection, so renaming it or changing its parameters breaks that call at run time
        /// rather than at compile time.
        /// </summary>
        private DataReader<T> CreateDataReaderWithTopicDescription<T>(
            ITopicDescription topicDescription)
        {
            DataReader<T> reader =
                new DataReader<T>(this, topicDescription, null, out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        /// <summary>
        /// This is also a reflection target by name. Because qos is null-checked here, both the
        /// reflective path and CreateDataReader&lt;T&gt;(ITopicDescription, DataReaderQos) get the
        /// same check.
        /// </summary>
        private DataReader<T> CreateDataReaderWithTopicDescriptionAndQos<T>(
            ITopicDescription topicDescription,
            DataReaderQos qos)
        {
            DataReader<T> reader =
                new DataReader<T>(this, topicDescription, Nullable.NotNull(qos), out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        /// <summary>
        /// The action runs while the reader is still disabled, so it can attach handlers or
        /// settings before Enable. qos is passed unchecked, so callers use null to mean the default
        /// QoS.
        /// </summary>
        private DataReader<T> CreateDataReaderWithTopicDescriptionQosAndAction<T>(
            ITopicDescription topicDescription,
            DataReaderQos qos,
            Action<DataReader<T>> preEnableAction)
        {
            DataReader<T> reader =
                new DataReader<T>(this, topicDescription, qos, out bool enable);
            preEnableAction(reader);
            if (enable) reader.Enable();
            return reader;
        }

        public DataReader<T> CreateDataReader<T>(
            Topic<T> topic)
        {
            DataReader<T> reader =
                new DataReader<T>(this, topic, null, out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        /// <summary>
        /// The cast makes overload resolution pick CreateDataReader&lt;T&gt;(ITopicDescription,
        /// Action) rather than this overload again.
        /// </summary>
        public DataReader<T> CreateDataReader<T>(
            Topic<T> topic,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReader<T>((ITopicDescription)topic, preEnableAction);
        }

        public DataReader<T> CreateDataReader<T>(
            Topic<T> topic,
            DataReaderQos qos,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReaderWithTopicDescriptionQosAndAction(
                topic,
                Nullable.NotNull(qos),
                Nullable.NotNull(preEnableAction));
        }

        public DataReader<T> CreateDataReader<T>(
            ContentFilteredTopic<T> cft)
        {
            DataReader<T> reader =
                new DataReader<T>(this, cft, null, out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        /// <summary>
        /// A null qos is passed on, so the reader is created with the default QoS.
        /// </summary>
        public DataReader<T> CreateDataReader<T>(
            ContentFilteredTopic<T> cft,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReaderWithTopicDescriptionQosAndAction<T>(
                cft, null, Nullable.NotNull(preEnableAction));
        }

        public DataReader<T> CreateDataReader<T>(
            ContentFilteredTopic<T> cft,
            DataReaderQos qos,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReaderWithTopicDescriptionQosAndAction<T>(
                cft, qos, Nullable.NotNull(preEnableAction));
        }

        public DataReader<T> CreateDataReader<T>(
            Topic<T> topic, DataReaderQos qos)
        {
            DataReader<T> reader =
                new DataReader<T>(this, topic, Nullable.NotNull(qos), out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        public DataReader<T> CreateDataReader<T>(
            ContentFilteredTopic<T> cft, DataReaderQos qos)
        {
            DataReader<T> reader =
                new DataReader<T>(this, cft, Nullable.NotNull(qos), out bool enable);
            if (enable) reader.Enable();
            return reader;
        }

        /// <summary>
        /// Resolves the element type at run time. For example, a Topic&lt;Foo&gt; yields Foo, so
        /// this calls CreateDataReaderWithTopicDescription&lt;Foo&gt;(topic). Exceptions thrown
        /// inside the invoked method arrive wrapped in a TargetInvocationException.
        /// </summary>
        public AnyDataReader CreateDataReader(ITopicDescription topic)
        {
            var methodInfo = typeof(Subscriber).GetMethod(
                "CreateDataReaderWithTopicDescription",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic);
            // Single() throws if the runtime type of topic has no generic argument or has more
            // than one.
            var dataType = topic.GetType().GetGenericArguments().Single();

            return (AnyDataReader)methodInfo
                .MakeGenericMethod(dataType)
                .Invoke(this, new object[] { topic });
        }

        public AnyDataReader CreateDataReader(ITopicDescription topic,
            DataReaderQos qos)
        {
            var methodInfo = typeof(Subscriber).GetMethod(
                "CreateDataReaderWithTopicDescriptionAndQos",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic);
            // The same type resolution as above. qos is then null-checked inside the invoked
            // helper.
            var dataType = topic.GetType().GetGenericArguments().Single();

            return (AnyDataReader)methodInfo
                .MakeGenericMethod(dataType)
                .Invoke(this, new object[] { topic, qos });
        }

        public DataReader<T> CreateDataReader<T>(
            ITopicDescription topicDescription,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReaderWithTopicDescriptionQosAndAction(
                topicDescription, null, Nullable.NotNull(preEnableAction));
        }

        public DataReader<T> CreateDataReader<T>(
            ITopicDescription topicDescription,
            DataReaderQos qos)
        {
            return CreateDataReaderWithTopicDescriptionAndQos<T>(
                topicDescription, qos);
        }

        public DataReader<T> CreateDataReader<T>(
            ITopicDescription topicDescription,
            DataReaderQos qos,
            Action<DataReader<T>> preEnableAction)
        {
            return CreateDataReaderWithTopicDescriptionQosAndAction<T>(
                topicDescription,
                qos,
                Nullable.NotNull(preEnableAction));
        }

        /// <summary>
        /// Casting through object lets a null result pass through as null. A reader of a different
        /// element type throws InvalidCastException.
        /// </summary>
        [return: MaybeNull]
        public DataReader<T> LookupDataReader<T>(
            string topicName)
        {
            return (DataReader<T>)(object)LookupDataReader(topicName);
        }

        [return: MaybeNull]
        public AnyDataReader LookupDataReader(
            string topicName)
        {
            // IntPtr.Zero from the native lookup means no reader exists for this topic name.
            IntPtr nativeReader = Native.LookupDataReader(topicName);
            if (nativeReader == IntPtr.Zero) return null;

            // Native.GetObject(IntPtr entity) only works for native entities
            // created from Qos profiles, i.e, not builtin entities.
            // Otherwise, it will return NULL.
            if (NativeInterface.Core.NativeEntity.NativeStorage.GetObject(nativeReader) ==
                IntPtr.Zero)
            {
                // Try to create this reader; it should be builtin
                var builtinReader = CreateBuiltinReader(topicName, nativeReader);
                // Null means the topic name matched none of the four builtin names, so no managed
                // reader can be made for it.
                if (builtinReader == null)
                {
                    throw new InvalidOperationException(
                        "DataReader for topic '" + topicName + "' is not " +
                        "a valid C# DataReader");
                }
                return builtinReader;
            }

            return NativeInterface.Core.NativeEntity.GetManagedEntity<
                AnyDataReader>(nativeReader, true);
        }

        /// <summary>
        /// Looks the reader up by its own name rather than by topic name. Unlike LookupDataReader,
        /// it has no builtin-reader fallback.
        /// </summary>
        [return: MaybeNull]
        public AnyDataReader LookupDataReaderByName(
            string readerName)
        {
            IntPtr nativeReader = Native.LookupDataReaderByName(readerName);
            if (nativeReader == IntPtr.Zero) return null;
            return NativeInterface.Core.NativeEntity.GetManagedEntity<AnyDataReader>(nativeReader, true);
        }

        /// <summary>
        /// The native call comes first, so if it throws, no token is returned and no EndAccess is
        /// owed. Each token must be disposed exactly once. Calling EndAccess directly and also
        /// disposing the token ends access on the native side twice.
        /// </summary>
        public CoherentAccess BeginAccess()
        {
            Native.BeginAccess();
            return new CoherentAccess(this);
        }

        public void EndAccess()
        {
            Native.EndAccess();
        }

        /// <summary>
        /// Returns the same live native query as the DataReaders property.
        /// </summary>
        public IEnumerable<AnyDataReader> GetDataReaders()
        {
            return DataReaders;
        }

        /// <summary>
        /// The native side filters the readers by the given data state.
        /// </summary>
        public IEnumerable<AnyDataReader> GetDataReaders(
            Omg.Dds.Subscription.DataState state)
        {
            return Native.GetDataReaders(state);
        }

        public void NotifyDataReaders()
        {
            Native.NotifyDataReaders();
        }

        /// <summary>
        /// Maps a native subscriber pointer to its managed Subscriber through the native entity
        /// storage.
        /// </summary>
        internal static Subscriber FromNative(IntPtr nativeSubscriber)
        {
            return NativeInterface.Core.NativeEntity.GetManagedEntity<Subscriber>(nativeSubscriber, true);
        }

        /// <summary>
        /// The names are compared with C# string ==, which is exact and case-sensitive. For
        /// example, "dcpstopic" does not match TopicBuiltinTopicName and yields null.
        /// </summary>
        private AnyDataReader CreateBuiltinReader(
            string topicName, IntPtr nativeReader)
        {
            if (topicName == SubscriptionBuiltinTopicName) {
                return new DataReader<SubscriptionBuiltinTopicData>(this, nativeReader);
            } else if (topicName == PublicationBuiltinTopicName) {
                return new DataReader<PublicationBuiltinTopicData>(this, nativeReader);
            } else if (topicName == TopicBuiltinTopicName) {
                return new DataReader<TopicBuiltinTopicData>(this, nativeReader);
            } else if (topicName == ParticipantBuiltinTopicName) {
                return new DataReader<ParticipantBuiltinTopicData>(this, nativeReader);
            }

            return null;
        }

        /// <summary>
        /// These four names are the only topic names CreateBuiltinReader recognises.
        /// </summary>
        public const string SubscriptionBuiltinTopicName =
            "DCPSSubscription";
        public const string PublicationBuiltinTopicName =
            "DCPSPublication";
        public const string TopicBuiltinTopicName =
            "DCPSTopic";
        public const string ParticipantBuiltinTopicName =
            "DCPSParticipant";

        /// <summary>
        /// Used by every event accessor and by ResetEvents to change which status bits the native
        /// listener reports for this subscriber.
        /// </summary>
        private NativeInterface.Core.ListenerManager<NativeSubscriber> listenerManager;

        /// <summary>
        /// These backing delegates hold the actual handlers. The public events below wrap them, and
        /// the internal Invoke methods read them.
        /// </summary>
        private event DataOnReadersEventHandler DataOnReadersImpl;
        private event SubscriptionMatchedEventHandler SubscriptionMatchedImpl;
        private event DataAvailableEventHandler DataAvailableImpl;
        private event LivelinessChangedEventHandler LivelinessChangedImpl;
        private event RequestedDeadlineMissedEventHandler RequestedDeadlineMissedImpl;
        private event RequestedIncompatibleQosEventHandler RequestedIncompatibleQosImpl;
        private event SampleLostEventHandler SampleLostImpl;
        private event SampleRejectedEventHandler SampleRejectedImpl;

        /// <summary>
        /// Adding a handler always adds the status bit, even if it is already set. Removing clears
        /// the bit only when the last handler is gone, so removing one of two handlers keeps
        /// notifications flowing. Lock() keeps each delegate change and its mask update together
        /// with respect to the other accessors.
        /// </summary>
        public event DataOnReadersEventHandler DataOnReaders
        {
            add
            {
                using var _ = Lock();
                DataOnReadersImpl += value;
                listenerManager.AddStatus(Native, StatusMask.DataOnReaders);
            }
            remove
            {
                using var _ = Lock();
                DataOnReadersImpl -= value;
                if (DataOnReadersImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.DataOnReaders);
                }
            }
        }

        /// <summary>
        /// This follows the same add/remove pattern as DataOnReaders. The status reported here is
        /// delivered with the affected reader.
        /// </summary>
        public event SubscriptionMatchedEventHandler SubscriptionMatched
        {
            add
            {
                using var _ = Lock();
                SubscriptionMatchedImpl += value;
                listenerManager.AddStatus(Native, StatusMask.SubscriptionMatched);
            }
            remove
            {
                using var _ = Lock();
                SubscriptionMatchedImpl -= value;
                if (SubscriptionMatchedImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.SubscriptionMatched);
                }
            }
        }

        /// <summary>
        /// The status bit stays set while at least one handler remains attached.
        /// </summary>
        public event DataAvailableEventHandler DataAvailable
        {
            add
            {
                using var _ = Lock();
                DataAvailableImpl += value;
                listenerManager.AddStatus(Native, StatusMask.DataAvailable);
            }
            remove
            {
                using var _ = Lock();
                DataAvailableImpl -= value;
                if (DataAvailableImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.DataAvailable);
                }
            }
        }

        public event LivelinessChangedEventHandler LivelinessChanged
        {
            add
            {
                using var _ = Lock();
                LivelinessChangedImpl += value;
                listenerManager.AddStatus(Native, StatusMask.LivelinessChanged);
            }
            remove
            {
                using var _ = Lock();
                LivelinessChangedImpl -= value;
                if (LivelinessChangedImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.LivelinessChanged);
                }
            }
        }

        /// <summary>
        /// The same pattern applies. The status bit is removed only once the backing event becomes
        /// null.
        /// </summary>
        public event RequestedDeadlineMissedEventHandler RequestedDeadlineMissed
        {
            add
            {
                using var _ = Lock();
                RequestedDeadlineMissedImpl += value;
                listenerManager.AddStatus(Native, StatusMask.RequestedDeadlineMissed);
            }
            remove
            {
                using var _ = Lock();
                RequestedDeadlineMissedImpl -= value;
                if (RequestedDeadlineMissedImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.RequestedDeadlineMissed);
                }
            }
        }

        public event RequestedIncompatibleQosEventHandler RequestedIncompatibleQos
        {
            add
            {
                using var _ = Lock();
                RequestedIncompatibleQosImpl += value;
                listenerManager.AddStatus(Native, StatusMask.RequestedIncompatibleQos);
            }
            remove
            {
                using var _ = Lock();
                RequestedIncompatibleQosImpl -= value;
                if (RequestedIncompatibleQosImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.RequestedIncompatibleQos);
                }
            }
        }

        public event SampleLostEventHandler SampleLost
        {
            add
            {
                using var _ = Lock();
                SampleLostImpl += value;
                listenerManager.AddStatus(Native, StatusMask.SampleLost);
            }
            remove
            {
                using var _ = Lock();
                SampleLostImpl -= value;
                if (SampleLostImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.SampleLost);
                }
            }
        }

        /// <summary>
        /// This is the last of the eight status events. ResetEvents clears all of them through
        /// their flags.
        /// </summary>
        public event SampleRejectedEventHandler SampleRejected
        {
            add
            {
                using var _ = Lock();
                SampleRejectedImpl += value;
                listenerManager.AddStatus(Native, StatusMask.SampleRejected);
            }
            remove
            {
                using var _ = Lock();
                SampleRejectedImpl -= value;
                if (SampleRejectedImpl == null)
                {
                    listenerManager.RemoveStatus(Native, StatusMask.SampleRejected);
                }
            }
        }

        /// <summary>
        /// The listener mask is cleared first, then each backing event whose flag is in
        /// eventsToRemove is set to null. For example, DataAvailable | SampleLost clears exactly
        /// those two handler lists and leaves the other six. The default All clears all eight.
        /// </summary>
        public override void ResetEvents(StatusMask eventsToRemove = StatusMask.All)
        {
            using var _ = Lock();
            listenerManager.ResetMask(Native, eventsToRemove);
            if (eventsToRemove.HasFlag(StatusMask.DataOnReaders))
                DataOnReadersImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.DataAvailable))
                DataAvailableImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.SubscriptionMatched))
                SubscriptionMatchedImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.LivelinessChanged))
                LivelinessChangedImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.RequestedDeadlineMissed))
                RequestedDeadlineMissedImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.RequestedIncompatibleQos))
                RequestedIncompatibleQosImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.SampleLost))
                SampleLostImpl = null;
            if (eventsToRemove.HasFlag(StatusMask.SampleRejected))
                SampleRejectedImpl = null;
        }

        /// <summary>
        /// Disposes every reader that the native side currently reports for this subscriber.
        /// </summary>
        public void DisposeContainedEntities()
        {
            foreach (var topicDescription in DataReaders)
            {
                topicDescription.Dispose();
            }
        }

        /// <summary>
        /// The Disposed guard makes repeated calls do nothing. Readers are disposed before
        /// base.Dispose, so the subscriber's native entity is still alive while its readers are
        /// torn down.
        /// </summary>
        private protected override void Dispose(bool closing)
        {
            if (Disposed) return;
            DisposeContainedEntities();
            base.Dispose(closing);
        }

        /// <summary>
        /// These methods run without Lock(). The ?. operator reads the delegate once, so a handler
        /// removed concurrently cannot cause a null dereference, and with no handlers nothing is
        /// called.
        /// </summary>
        internal void InvokeDataOnReaders()
        {
            DataOnReadersImpl?.Invoke(this);
        }

        /// <summary>
        /// The reader whose status changed is passed to the handlers along with its status.
        /// </summary>
        internal void InvokeSubscriptionMatched(
            AnyDataReader reader, Core.Status.SubscriptionMatchedStatus status)
        {
            SubscriptionMatchedImpl?.Invoke(reader, status);
        }

        internal void InvokeDataAvailable(
            AnyDataReader reader)
        {
            DataAvailableImpl?.Invoke(reader);
        }

        internal void InvokeLivelinessChanged(
            AnyDataReader reader, Core.Status.LivelinessChangedStatus status)
        {
            LivelinessChangedImpl?.Invoke(reader, status);
        }

        internal void InvokeRequestedDeadlineMissed(
            AnyDataReader reader, Core.Status.RequestedDeadlineMissedStatus status)
        {
            RequestedDeadlineMissedImpl?.Invoke(reader, status);
        }

        internal void InvokeRequestedIncompatibleQos(
            AnyDataReader reader, Core.Status.RequestedIncompatibleQosStatus status)
        {
            RequestedIncompatibleQosImpl?.Invoke(reader, status);
        }

        internal void InvokeSampleLost(
            AnyDataReader reader, Core.Status.SampleLostStatus status)
        {
            SampleLostImpl?.Invoke(reader, status);
        }

        /// <summary>
        /// Handlers are invoked synchronously on the calling thread, in the order they were added.
        /// </summary>
        internal void InvokeSampleRejected(
            AnyDataReader reader, Core.Status.SampleRejectedStatus status)
        {
            SampleRejectedImpl?.Invoke(reader, status);
        }
    }
}
