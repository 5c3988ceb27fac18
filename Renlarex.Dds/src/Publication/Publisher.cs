using System;
using System.Collections;
using System.Collections.Generic;
using SuppressMessage = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using System.Linq;
using System.Reflection;
using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using static Renlarex.Utility.Nullable;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// A <c>Publisher</c> publishes data.
    /// </summary>
    public sealed class Publisher : Core.Entity
    {
        private enum ImplicitPublisherConstructorTag
        {
            Disambiguate
        }

        private ListenerManager<NativePublisher> listenerManager;

        /// <summary>
        /// The managed object is passed to NativePublisher so native callbacks can find it again; a
        /// null QoS is allowed here.
        /// </summary>
        internal Publisher(DomainParticipant participant,
            [MaybeNull] PublisherQos qos)
        {
            DomainParticipant = participant;
            Native = new NativePublisher(
                participant.Native,
                qos,
                this);
        }

        /// <summary>
        /// The tag parameter only sets this overload apart from the public-facing one, so no native
        /// publisher is created here; Native stays unset until CreateImplicitPublisher assigns it.
        /// </summary>
        private Publisher(DomainParticipant participant,
            ImplicitPublisherConstructorTag _)
        {
            DomainParticipant = participant;
        }

        /// <summary>
        /// The managed object exists before the native lookup so it can be passed in and linked to
        /// the implicit native publisher; Native must be assigned before the publisher is used.
        /// </summary>
        internal static Publisher CreateImplicitPublisher(
            DomainParticipant participant)
        {
            var publisher = new Publisher(
                participant,
                ImplicitPublisherConstructorTag.Disambiguate);
            publisher.Native = NativePublisher.GetImplicitPublisher(
                participant.Native,
                publisher);
            return publisher;
        }

        /// <summary>
        /// Gets or sets the default <c>DataWriterQos</c> to use when creating <c>DataWriter</c>
        /// objects that are attached to this <c>Publisher</c>.
        /// </summary>
        public DataWriterQos DefaultDataWriterQos
        {
            get { return Native.DefaultDataWriterQos; }
            // A null QoS is rejected here so DefaultDataWriterQos never holds null for creation
            // paths that rely on it.
            set { Native.DefaultDataWriterQos = NotNull(value); }
        }

        /// <summary>
        /// Gets the collection of all of the <c>DataWriter</c> objects that are attached to
        /// this <c>Publisher</c>.
        /// </summary>
        public IEnumerable<AnyDataWriter> DataWriters
        {
            // Each read asks the native layer again; DisposeContainedEntities iterates over what
            // this returns.
            get { return Native.GetAllDataWriters(); }
        }

        /// <summary>
        /// Gets the <c>DataWriter</c> that was created with the given <c>Topic</c>, if one
        /// exists.
        /// </summary>
        /// <typeparam name="T">The type handled by the DataWriter.</typeparam>
        /// <param name="topicName">The name of the Topic associated with the <c>DataWriter</c>.
        /// </param>
        /// <returns>The <c>DataWriter</c>, or <c>null</c> if none exists.</returns>
        [return: MaybeNull]
        public DataWriter<T> LookupDataWriter<T>(string topicName)
        {
            // The cast throws InvalidCastException when a writer exists for the topic but handles
            // a different type than T; a missing writer gives null.
            return (DataWriter<T>) LookupDataWriter(topicName);
        }

        /// <summary>
        /// Gets the <c>AnyDataWriter</c> that was created with the given <c>Topic</c>, if one
        /// exists.
        /// </summary>
        /// <param name="topicName">The name of the Topic associated with the <c>DataWriter</c>.
        /// </param>
        /// <returns>The <c>AnyDataWriter</c>, or <c>null</c> if none exists.</returns>
        [return: MaybeNull]
        public AnyDataWriter LookupDataWriter(string topicName)
        {
            var nativeDataWriter = Native.LookupDataWriter(NotNull(topicName));

            if (nativeDataWriter == IntPtr.Zero)
            {
                return null;
            }

            // The true argument is passed on the same path used by FromNative; a zero handle has
            // already returned null above, so only a non-zero handle reaches here.
            return NativeEntity.GetManagedEntity<AnyDataWriter>(nativeDataWriter, true);
        }

        /// <summary>
        /// Gets the <c>AnyDataWriter</c> that was created with the given <c>DataWriter</c> name,
        /// if one exists.
        /// </summary>
        /// <param name="writerName">The name of the <c>DataWriter</c>.</param>
        /// <returns>The <c>AnyDataWriter</c>, or <c>null</c> if none exists.</returns>
        [return: MaybeNull]
        public AnyDataWriter LookupDataWriterByName(string writerName)
        {
            // Unlike LookupDataWriter, the name is not checked with NotNull before reaching the
            // native lookup.
            var nativeDataWriter = Native.LookupDataWriterByName(writerName);

            if (nativeDataWriter == IntPtr.Zero)
            {
                return null;
            }

            return NativeEntity.GetManagedEntity<AnyDataWriter>(nativeDataWriter, true);
        }

        internal static Publisher FromNative(IntPtr nativeEntity)
        {
            return NativeEntity.GetManagedEntity<Publisher>(nativeEntity, true);
        }

        internal NativePublisher Native { get; private set; }

        internal override NativeEntity NativeEntity
        {
            get { return Native; }
        }

        /// <summary>
        /// Gets or sets the <c>PublisherQos</c> of this <c>Publisher</c>.
        /// </summary>
        public PublisherQos Qos
        {
            get { return Native.Qos; }
            // Null is rejected before the setter reaches the native publisher.
            set { Native.Qos = NotNull(value); }
        }

        /// <summary>
        /// Gets the <c>DomainParticipant</c> to which this <c>Publisher</c> belongs.
        /// </summary>
        public DomainParticipant DomainParticipant { get; }

        /// <summary>
        /// Creates a <c>DataWriter</c>.
        ///
        /// Creates a <c>DataWriter</c> that belongs to this <c>Publisher</c>, is associated with
        /// the given <c>Topic</c>, and has the default <c>Writer-Qos</c> (see
        /// <see cref="Dds.Publication.DataWriter{T}.Qos"/>). You can also create a
        /// <c>DataWriter</c> by calling <see cref="Dds.Topics.Topic{T}.CreateDataWriter"/>,
        /// which will automatically provide this <c>Publisher</c> as a parameter and also reuse
        /// the Topic's QoS.
        ///
        /// If <c>Entity-Factory</c> is
        /// enabled, the <c>DataWriter</c> is enabled. Otherwise, you need to call
        /// <see cref="Core.Entity.Enable"/> before using the <c>DataWriter</c>.
        /// </summary>
        /// <typeparam name="T">The type handled by the resulting <c>DataWriter</c>.</typeparam>
        /// <param name="topic">The <c>Topic</c> associated with this <c>DataWriter</c>.</param>
        /// <returns>The new <c>DataWriter</c>.</returns>
        public DataWriter<T> CreateDataWriter<T>(Topic<T> topic)
        {
            // A null QoS tells the writer to use DefaultDataWriterQos; enabling is left to this
            // method so every creation path enables in the same place.
            var dataWriter = new DataWriter<T>(this, topic, null, out var enable);
            if (enable)
            {
                dataWriter.Enable();
            }

            return dataWriter;
        }

        /// <summary>
        /// Creates a <c>DataWriter</c>.
        ///
        /// Creates a <c>DataWriter</c> that belongs to this <c>Publisher</c>, is associated with
        /// the given <c>Topic</c>, and has the given <c>Writer-Qos</c> (see
        /// <see cref="Dds.Publication.DataWriter{T}.Qos"/>). You can also create a
        /// <c>DataWriter</c> by calling the overload of
        /// <see cref="Dds.Topics.Topic{T}.CreateDataWriter"/> that lets you specify a QoS, which
        /// will automatically provide this <c>Publisher</c> and Topic.
        ///
        /// If <c>Entity-Factory</c> is
        /// enabled, the <c>DataWriter</c> is enabled. Otherwise, you need to call
        /// <see cref="Core.Entity.Enable"/> before using the <c>DataWriter</c>.
        /// </summary>
        /// <typeparam name="T">The type handled by the resulting <c>DataWriter</c>.</typeparam>
        /// <param name="topic">The <c>Topic</c> associated with this <c>DataWriter</c>.</param>
        /// <param name="qos"><c>DataWriter</c> QoS to use to create the <c>DataWriter</c>. See
        /// <c>DataWriterQos</c>.
        /// </param>
        /// <returns>The new <c>DataWriter</c>.</returns>
        public DataWriter<T> CreateDataWriter<T>(Topic<T> topic, DataWriterQos qos)
        {
            return CreateDataWriterWithTopicAndQos(topic, qos);
        }

        /// <summary>
        /// Internal so that the reflection-based CreateDataWriter(IAnyTopic, DataWriterQos) can
        /// bind it by name with a run-time type argument.
        /// </summary>
        internal DataWriter<T> CreateDataWriterWithTopicAndQos<T>(Topic<T> topic, DataWriterQos qos)
        {
            // Passing the QoS through NotNull separates an explicit QoS from the null meaning "use
            // the default", which CreateDataWriterWithTopic passes.
            var dataWriter = new DataWriter<T>(this, topic, NotNull(qos), out var enable);
            if (enable)
            {
                dataWriter.Enable();
            }

            return dataWriter;
        }

        /// <summary>
        /// Reflection target for CreateDataWriter(IAnyTopic); kept apart from the public generic
        /// overload so GetMethod finds a single non-public match.
        /// </summary>
        internal DataWriter<T> CreateDataWriterWithTopic<T>(Topic<T> topic)
        {
            var dataWriter = new DataWriter<T>(this, topic, null, out var enable);
            if (enable)
            {
                dataWriter.Enable();
            }

            return dataWriter;
        }

        /// <summary>
        /// Creates a <c>DataWriter</c>.
        ///
        /// Creates a <c>DataWriter</c> that belongs to this <c>Publisher</c>, is associated with
        /// the given <c>Topic</c>, and has the default <c>Writer-Qos</c> (see
        /// <see cref="Dds.Publication.DataWriter{T}.Qos"/>).
        ///
        /// The <paramref name="preEnableAction"/> is called with the new <c>DataWriter</c>
        /// before it is enabled. This allows you to set callbacks that don't miss anything.
        /// </summary>
        /// <typeparam name="T">The type handled by the resulting <c>DataWriter</c>.</typeparam>
        /// <param name="topic">The <c>Topic</c> associated with this <c>DataWriter</c>.</param>
        /// <param name="preEnableAction">Function to call with the new <c>DataWriter</c> before
        /// enabling it.</param>
        /// <returns>The new <c>DataWriter</c>.</returns>
        public DataWriter<T> CreateDataWriter<T>(
            Topic<T> topic,
            Action<DataWriter<T>> preEnableAction)
        {
            // The writer is created without being enabled; enable reports whether the entity
            // factory would have enabled it, so the caller's action always runs first and can
            // attach handlers before any status can fire.
            var dataWriter = new DataWriter<T>(this, topic, null, out var enable);
            // If preEnableAction throws, the writer already exists but is never enabled, and it
            // remains attached to this publisher.
            preEnableAction(dataWriter);
            if (enable)
            {
                dataWriter.Enable();
            }

            return dataWriter;
        }

        /// <summary>
        /// Creates a <c>DataWriter</c>.
        /// </summary>
        /// <typeparam name="T">The type handled by the resulting <c>DataWriter</c>.</typeparam>
        /// <param name="topic">The <c>Topic</c> associated with this <c>DataWriter</c>.</param>
        /// <param name="qos"><c>DataWriter</c> QoS to use to create the <c>DataWriter</c>. See
        /// <c>DataWriterQos</c>.
        /// </param>
        /// <param name="preEnableAction">Function to call with the new <c>DataWriter</c> before
        /// enabling it.</param>
        /// <returns>The new <c>DataWriter</c>.</returns>
        public DataWriter<T> CreateDataWriter<T>(
            Topic<T> topic,
            DataWriterQos qos,
            Action<DataWriter<T>> preEnableAction)
        {
            var dataWriter = new DataWriter<T>(this, topic, NotNull(qos), out var enable);
            // The callback runs before Enable, so events registered here cannot be missed; an
            // exception leaves the created writer in place but not enabled.
            preEnableAction(dataWriter);
            if (enable)
            {
                dataWriter.Enable();
            }

            return dataWriter;
        }

        /// <summary>
        /// Creates an <c>AnyDataWriter</c> using generic Topics.
        ///
        /// This version of CreateDataWriter lets you create an AnyDataWriter for a Topic without
        /// knowing its data type at compile time. It uses reflection, so there will be a small
        /// performance penalty compared to creating a typed DataWriter.
        /// </summary>
        /// <param name="topic">An AnyTopic with which to create the DataWriter.</param>
        /// <param name="qos">The DataWriterQos to use to create the DataWriter.</param>
        /// <returns>The new AnyDataWriter.</returns>
        public AnyDataWriter CreateDataWriter(IAnyTopic topic,
            DataWriterQos qos)
        {
            // The non-public generic helper is found by name so the topic's element type, known
            // only at run time, can be bound into it; renaming or overloading
            // CreateDataWriterWithTopicAndQos would break this lookup.
            var method = typeof(Publisher).GetMethod(
                nameof(CreateDataWriterWithTopicAndQos),
                BindingFlags.Instance | BindingFlags.NonPublic);

            // Single() requires the topic's concrete type to carry exactly one generic argument,
            // such as Topic<Foo> giving Foo; a non-generic IAnyTopic implementation throws here.
            var type = topic.GetType().GetGenericArguments().Single();
            // Invoke wraps any exception thrown by the helper, including a null qos rejected by
            // NotNull, in a TargetInvocationException, so callers see a different exception type
            // than the typed overloads raise.
            return (AnyDataWriter) method!.MakeGenericMethod(type)
                .Invoke(this, new object[] { topic, qos });
        }

        /// <summary>
        /// Creates an <c>AnyDataWriter</c> using generic Topics.
        ///
        /// This version of CreateDataWriter lets you create an AnyDataWriter for a Topic without
        /// knowing its data type at compile time. It uses reflection, so there will be a small
        /// performance penalty compared to creating a typed DataWriter.
        /// </summary>
        /// <param name="topic">An AnyTopic with which to create the DataWriter.</param>
        /// <returns>The new <c>AnyDataWriter</c>.</returns>
        public AnyDataWriter CreateDataWriter(IAnyTopic topic)
        {
            // Same reflection path as the overload above, bound to the helper that passes a null
            // QoS so the default writer QoS applies.
            var method = typeof(Publisher).GetMethod(
                nameof(CreateDataWriterWithTopic),
                BindingFlags.Instance | BindingFlags.NonPublic);

            // The topic must be a closed generic type with exactly one type argument, or Single()
            // throws.
            var type = topic.GetType().GetGenericArguments().Single();
            return (AnyDataWriter) method!.MakeGenericMethod(type)
                .Invoke(this, new object[] { topic });
        }

        /// <summary>
        /// Explicitly dispose all contained DataWriters.
        /// </summary>
        /// <remarks>
        /// Any DataWriters that have been created and not yet disposed will be
        /// disposed by this method.
        /// </remarks>
        public void DisposeContainedEntities()
        {
            // Each writer's Dispose runs in turn; an exception from one stops the loop and leaves
            // the remaining writers undisposed.
            foreach (var dataWriter in DataWriters)
            {
                dataWriter.Dispose();
            }
        }

        /// <summary>
        /// Skipping when already disposed keeps a second Dispose from walking the writers again;
        /// contained writers are disposed before the base entity so none outlives its publisher.
        /// </summary>
        private protected override void Dispose(bool closing)
        {
            if (Disposed)
            {
                return;
            }

            DisposeContainedEntities();
            base.Dispose(closing);
        }

        private event LivelinessLostEventHandler LivelinessLostImpl;
        private event OfferedIncompatibleQosEventHandler OfferedIncompatibleQosImpl;
        private event OfferedDeadlineMissedEventHandler OfferedDeadlineMissedImpl;
        private event PublicationMatchedEventHandler PublicationMatchedImpl;
        private event ReliableReaderActivityChangedEventHandler ReliableReaderActivityChangedImpl;
        private event ReliableWriterCacheChangedEventHandler ReliableWriterCacheChangedImpl;
        private event ServiceRequestAcceptedEventHandler ServiceRequestAcceptedImpl;
        private event ApplicationAcknowledgementReceivedEventHandler ApplicationAcknowledgementReceivedImpl;
        private event InstanceReplacedEventHandler InstanceReplacedImpl;
        private event SampleRemovedEventHandler SampleRemovedImpl;

        /// <summary>
        /// An event that fires when a <c>DataWriter</c> that was created by this
        /// <c>Publisher</c> loses liveliness.
        /// </summary>
        public event LivelinessLostEventHandler LivelinessLost
        {
            // Subscribing always adds the status to the listener mask, even when handlers already
            // exist; the lock keeps the delegate and the mask in step.
            add
            {
                using (Lock())
                {
                    LivelinessLostImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.LivelinessLost);
                }
            }

            // The status leaves the listener mask only once the last handler is removed, so a
            // removal with other handlers still attached leaves callbacks on.
            remove
            {
                using (Lock())
                {
                    LivelinessLostImpl -= value;
                    if (LivelinessLostImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.LivelinessLost);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a <c>DataWriter</c> that was created by this <c>Publisher</c>
        /// offers an incompatible QoS.
        /// </summary>
        public event OfferedIncompatibleQosEventHandler OfferedIncompatibleQos
        {
            add
            {
                using (Lock())
                {
                    OfferedIncompatibleQosImpl += value;
                    listenerManager.AddStatus(Native, StatusMask.OfferedIncompatibleQos);
                }
            }

            remove
            {
                using (Lock())
                {
                    OfferedIncompatibleQosImpl -= value;
                    if (OfferedIncompatibleQosImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.OfferedIncompatibleQos);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a <c>DataWriter</c> that was created by this
        /// <c>Publisher</c> misses its offered deadline.
        /// </summary>
        public event OfferedDeadlineMissedEventHandler OfferedDeadlineMissed
        {
            add
            {
                using (Lock())
                {
                    OfferedDeadlineMissedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.OfferedDeadlineMissed);
                }
            }

            remove
            {
                using (Lock())
                {
                    OfferedDeadlineMissedImpl -= value;
                    if (OfferedDeadlineMissedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.OfferedDeadlineMissed);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a <c>DataWriter</c> that was created by this
        /// <c>Publisher</c> has dis/connected to a <c>DataReader</c> with a matching
        /// <c>Topic</c> and compatible QoS.
        /// </summary>
        public event PublicationMatchedEventHandler PublicationMatched
        {
            add
            {
                using (Lock())
                {
                    PublicationMatchedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.PublicationMatched);
                }
            }

            remove
            {
                using (Lock())
                {
                    PublicationMatchedImpl -= value;
                    if (PublicationMatchedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.PublicationMatched);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a <c>DataWriter</c> that was created by this
        /// <c>Publisher</c> has a DataReaders change to (from) an active (inactive) state.
        /// </summary>
        public event ReliableReaderActivityChangedEventHandler ReliableReaderActivityChanged
        {
            add
            {
                using (Lock())
                {
                    ReliableReaderActivityChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableReaderActivityChanged);
                }
            }

            remove
            {
                using (Lock())
                {
                    ReliableReaderActivityChangedImpl -= value;
                    if (ReliableReaderActivityChangedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ReliableReaderActivityChanged);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when the cache of a reliable DataWriter that was created by this
        /// Publisher changes.
        /// </summary>
        public event ReliableWriterCacheChangedEventHandler ReliableWriterCacheChanged
        {
            add
            {
                using (Lock())
                {
                    ReliableWriterCacheChangedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ReliableWriterCacheChanged);
                }
            }

            remove
            {
                using (Lock())
                {
                    ReliableWriterCacheChangedImpl -= value;
                    if (ReliableWriterCacheChangedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ReliableWriterCacheChanged);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when an incoming request has been accepted.
        /// </summary>
        public event ServiceRequestAcceptedEventHandler ServiceRequestAccepted
        {
            add
            {
                using (Lock())
                {
                    ServiceRequestAcceptedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.ServiceRequestAccepted);
                }
            }

            remove
            {
                using (Lock())
                {
                    ServiceRequestAcceptedImpl -= value;
                    if (ServiceRequestAcceptedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.ServiceRequestAccepted);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a DataWriter that was created by this Publisher receives an
        /// application-level acknowledgment.
        /// </summary>
        public event ApplicationAcknowledgementReceivedEventHandler ApplicationAcknowledgementReceived
        {
            add
            {
                using (Lock())
                {
                    ApplicationAcknowledgementReceivedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterApplicationAcknowledgementReceived);
                }
            }

            remove
            {
                using (Lock())
                {
                    ApplicationAcknowledgementReceivedImpl -= value;
                    if (ApplicationAcknowledgementReceivedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterApplicationAcknowledgementReceived);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a DataWriter that was created by this Publisher replaces
        /// an instance.
        /// </summary>
        public event InstanceReplacedEventHandler InstanceReplaced
        {
            add
            {
                using (Lock())
                {
                    InstanceReplacedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterInstanceReplaced);
                }
            }

            remove
            {
                using (Lock())
                {
                    InstanceReplacedImpl -= value;
                    if (InstanceReplacedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterInstanceReplaced);
                    }
                }
            }
        }

        /// <summary>
        /// An event that fires when a sample is removed from a DataWriter that was created by
        /// this Publisher.
        /// </summary>
        public event SampleRemovedEventHandler SampleRemoved
        {
            add
            {
                using (Lock())
                {
                    SampleRemovedImpl += value;
                    listenerManager.AddStatus(
                        Native,
                        StatusMask.DataWriterSampleRemoved);
                }
            }

            remove
            {
                using (Lock())
                {
                    SampleRemovedImpl -= value;
                    if (SampleRemovedImpl == null)
                    {
                        listenerManager.RemoveStatus(
                            Native,
                            StatusMask.DataWriterSampleRemoved);
                    }
                }
            }
        }

        /// <summary>
        /// The native mask is reset before the handlers are cleared, both under the lock, so no
        /// status stays enabled without a handler behind it.
        /// </summary>
        public override void ResetEvents(
            StatusMask eventsToRemove = StatusMask.All)
        {
            using (Lock())
            {
                listenerManager.ResetMask(Native, eventsToRemove);
                // Each flag clears only its own handler; a status in eventsToRemove that none of
                // these checks covers is cleared from the mask only.
                if (eventsToRemove.HasFlag(StatusMask.LivelinessLost))
                {
                    LivelinessLostImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.OfferedIncompatibleQos))
                {
                    OfferedIncompatibleQosImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.OfferedDeadlineMissed))
                {
                    OfferedDeadlineMissedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.PublicationMatched))
                {
                    PublicationMatchedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ReliableReaderActivityChanged))
                {
                    ReliableReaderActivityChangedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ReliableWriterCacheChanged))
                {
                    ReliableWriterCacheChangedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.ServiceRequestAccepted))
                {
                    ServiceRequestAcceptedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataWriterApplicationAcknowledgementReceived))
                {
                    ApplicationAcknowledgementReceivedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataWriterInstanceReplaced))
                {
                    InstanceReplacedImpl = null;
                }
                if (eventsToRemove.HasFlag(StatusMask.DataWriterSampleRemoved))
                {
                    SampleRemovedImpl = null;
                }
            }
        }

        internal void InvokeLivelinessLost(
            AnyDataWriter writer,
            LivelinessLostStatus status)
        {
            // The null-conditional call reads the delegate once, so a handler removed on another
            // thread can't cause a null dereference during dispatch.
            LivelinessLostImpl?.Invoke(writer, status);
        }

        internal void InvokeOfferedIncompatibleQos(
            AnyDataWriter writer,
            OfferedIncompatibleQosStatus status)
        {
            OfferedIncompatibleQosImpl?.Invoke(writer, status);
        }

        internal void InvokeOfferedDeadlineMissed(
            AnyDataWriter writer,
            OfferedDeadlineMissedStatus status)
        {
            OfferedDeadlineMissedImpl?.Invoke(writer, status);
        }

        internal void InvokePublicationMatched(
            AnyDataWriter writer,
            PublicationMatchedStatus status)
        {
            PublicationMatchedImpl?.Invoke(writer, status);
        }

        internal void InvokeReliableReaderActivityChanged(
            AnyDataWriter writer,
            ReliableReaderActivityChangedStatus status)
        {
            ReliableReaderActivityChangedImpl?.Invoke(writer, status);
        }

        internal void InvokeReliableWriterCacheChanged(
            AnyDataWriter writer,
            ReliableWriterCacheChangedStatus status)
        {
            ReliableWriterCacheChangedImpl?.Invoke(writer, status);
        }

        internal void InvokeServiceRequestAccepted(
            AnyDataWriter writer,
            ServiceRequestAcceptedStatus status)
        {
            ServiceRequestAcceptedImpl?.Invoke(writer, status);
        }

        internal void InvokeApplicationAcknowledgementReceived(
            AnyDataWriter writer,
            AcknowledgmentInfo info)
        {
            ApplicationAcknowledgementReceivedImpl?.Invoke(writer, info);
        }

        internal void InvokeInstanceReplaced(
            AnyDataWriter writer,
            InstanceHandle handle)
        {
            InstanceReplacedImpl?.Invoke(writer, handle);
        }

        internal void InvokeSampleRemoved(
            AnyDataWriter writer,
            Cookie cookie)
        {
            SampleRemovedImpl?.Invoke(writer, cookie);
        }

        /// <summary>
        /// Begin a set of coherent changes.
        ///
        /// This function indicates the beginning of a set of coherent changes which must be
        /// atomically applied to the data connection. Indeed any changes made to the
        /// <c>DataWriters</c>, or to the instances they manage (also called samples) shall not
        /// propagate until <c>EndCoherentChanges</c> is called to indicate that the series of
        /// changes has ended.
        ///
        /// It is possible to call this operation multiple times as long as the beginning and the
        /// end of the coherent changes are balanced (i.e., there are as many
        /// <c>BeginCoherentChanges</c> as <c>EndCoherentChanges</c>). It is also possible to call
        /// <c>BeginCoherentChanges</c> or <c>EndCoherentChanges</c> without any actual changes to a
        /// <c>DataWriter</c>. This allows the generation of 'void' coherent changes that do not
        /// include any changes.
        /// </summary>
        /// <returns>
        /// An object that can be used to set coherent changes in a using block.
        /// </returns>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If a DDS resource could not be allocated.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the entity is not enabled.
        /// </exception>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "Begin",
            Justification = CommonJustifications.MatchesConnext)]
        public CoherentSet BeginCoherentChanges()
        {
            // The native call goes first; if it throws, no CoherentSet is returned and no matching
            // end call is owed.
            Native.BeginCoherentChanges();
            // Disposing the returned set calls EndCoherentChanges once; because it is a struct,
            // each copy disposed separately ends the set once more and can unbalance the nesting.
            return new CoherentSet(this);
        }

        /// <summary>
        /// Ends a set of coherent changes.
        ///
        /// This function indicates the end of a set of coherent changes. The effect of this
        /// operation is to inform the coherent set of samples that the changes are done. The
        /// <c>Publisher</c> can now propagate all these changes and consider them as a single
        /// entity.
        ///
        /// This function must be called to balance a previous call to
        /// <c>BeginCoherentChanges</c>. These function calls can appear multiple time in a set of
        /// nested calls. In this case, the coherency scope is finished when the last call to
        /// <c>EndCoherentChanges</c> is performed. At this point, all changes made to the
        /// different <c>DataWriters</c> are propagated to the subscribing nodes.
        /// </summary>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If a DDS resource could not be allocated.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the entity is not enabled.
        /// </exception>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "End",
            Justification = CommonJustifications.MatchesConnext)]
        public void EndCoherentChanges()
        {
            Native.EndCoherentChanges();
        }

        /// <summary>
        /// Advise the middleware that the application intends to perform multiple changes on
        /// the <c>DataWriters</c>.
        /// </summary>
        /// <remarks>
        /// This call is a hint to the middleware that will optimize the execution of the
        /// <c>DataWriter</c> methods so that, even if the call is issued on each modification, the
        /// middleware can matched them without actually performing the modifications until
        /// <c>ResumePublications</c> is called, or until the beginning of the coherent set is
        /// resumed.
        /// </remarks>
        /// <returns>
        /// An object that can be used to suspend publications in a using block.
        /// </returns>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If a DDS resource could not be allocated.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the entity is not enabled.
        /// </exception>
        public SuspendedPublication SuspendPublications()
        {
            // Suspension happens before the token is built, so a failed suspend leaves nothing to
            // resume.
            Native.SuspendPublications();
            // Each Dispose of this token, or of a copy of it, resumes once; the calls must stay
            // balanced with SuspendPublications.
            return new SuspendedPublication(this);
        }

        /// <summary>
        /// Indicate to the middleware that the multiple changes initiated by the call to
        /// <c>SuspendPublications()</c> have terminated.
        ///
        /// Has the same effect on publications as calling <c>EndCoherentChanges</c> has on
        /// coherent changes.
        /// </summary>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If a DDS resource could not be allocated.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the entity is not enabled.
        /// </exception>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "Resume",
            Justification = CommonJustifications.MatchesConnext)]
        public void ResumePublications()
        {
            Native.ResumePublications();
        }

        /// <summary>
        /// Blocks the calling thread until either all data written by the <c>DataWriter</c> is
        /// acknowledged by all matched <c>DataReaders</c>, that is, all samples sent are
        /// handled, or until the maximum duration specified parameter <c>maxWait</c> elapses,
        /// whichever happens first.
        /// </summary>
        /// <param name="maxWait">
        /// Maximum duration to block the calling thread if the acknowledgments keep pending before
        /// they all are received.
        /// </param>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.ArgumentException">
        /// If <paramref name="maxWait"/> is zero or negative.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.ExclusiveAreaException">
        /// If you call this method from within an exclusive area.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.IllegalOperationException">
        /// If you call this method from within a listener.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the <c>Publisher</c> or <c>DataWriter</c> is not enabled.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If <c>RENLAREX Connext DDS</c> ran out of resources.
        /// </exception>
        public void WaitForAcknowledgments(Duration maxWait)
        {
            // maxWait is forwarded unchanged; the zero-or-negative check and the wait itself
            // happen in the native call.
            Native.WaitForAcknowledgments(maxWait);
        }

        /// <summary>
        /// Wait until all asynchronously published samples have been sent.
        /// </summary>
        /// <remarks>
        /// Blocks calling thread until either all data written by the
        /// <c>DataWriter</c> is sent to all matched <c>DataReaders</c> (that is,
        /// all samples have been sent), or until the timeout period elapses,
        /// whichever happens first.
        ///
        /// This method should only be called when the <c>DataWriter</c> is using
        /// the <see cref="DataWriterProtocolQosPolicy.PublishMode">ASYNCHRONOUS</see> publish
        /// mode (see <see cref="DataWriterProtocolQosPolicy.PublishMode"/>). The method is
        /// ignored for the <see cref="DataWriterProtocolQosPolicy.PublishMode">SYNCHRONOUS</see>
        /// publish mode, because in that case the application thread itself has to send the data.
        ///
        /// Since all samples have to be sent, this operation can also be used under best-effort
        /// (non-reliable) Quality of Service settings, with asynchronous publish mode.
        /// </remarks>
        /// <param name="maxWait">
        /// Maximum duration to block the calling thread if the samples have not been sent.
        /// </param>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.ArgumentException">
        /// If <paramref name="maxWait"/> is zero or negative.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.ExclusiveAreaException">
        /// If you call this method from within an exclusive area.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.IllegalOperationException">
        /// If you call this method from within a listener.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.NotEnabledException">
        /// If the <c>Publisher</c> or <c>DataWriter</c> is not enabled.
        /// </exception>
        /// <exception cref="Renlarex.Dds.Core.Exceptions.OutOfResourcesException">
        /// If <c>RENLAREX Connext DDS</c> ran out of resources.
        /// </exception>
        public void WaitForAsynchronousPublishing(Duration maxWait)
        {
            // Returns at once when the writers use synchronous publish mode, since those samples
            // are already sent on the writing thread.
            Native.WaitForAsynchronousPublishing(maxWait);
        }
    }

    /// <summary>
    /// A class that starts a set of coherent changes when created, and ends the set when
    /// disposed.
    /// </summary>
    public struct CoherentSet : IDisposable
    {
        /// <summary>
        /// A default-constructed CoherentSet has a null RelatedPublisher, so disposing it throws
        /// NullReferenceException.
        /// </summary>
        internal CoherentSet(Publisher publisher)
        {
            RelatedPublisher = NotNull(publisher);
        }

        /// <summary>
        /// Gets the related <c>Publisher</c>.
        /// </summary>
        public Publisher RelatedPublisher { get; }

        /// <summary>
        /// Only EndCoherentChanges is called; no flag stops a second Dispose from calling it again.
        /// </summary>
        public void Dispose()
        {
            RelatedPublisher.EndCoherentChanges();
        }
    }

    /// <summary>
    /// A class that suspends publications when created, and resumes publications when
    /// disposed.
    /// </summary>
    public struct SuspendedPublication : IDisposable
    {
        /// <summary>
        /// A default instance has no publisher, and disposing it throws.
        /// </summary>
        internal SuspendedPublication(Publisher publisher)
        {
            RelatedPublisher = NotNull(publisher);
        }

        /// <summary>
        /// Gets the related <c>Publisher</c>.
        /// </summary>
        public Publisher RelatedPublisher { get; }

        /// <summary>
        /// Each call resumes publications once, with nothing to guard against repeated disposal.
        /// </summary>
        public void Dispose()
        {
            RelatedPublisher.ResumePublications();
        }
    }
}
