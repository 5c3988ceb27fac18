// Missing piece of the vendored DDS library: the native side of Publisher, written like
// NativeSubscriber. It creates or wraps the native publisher, links it to the managed one, and
// forwards the publisher's QoS, lookup and coherence calls.
using System;
using System.Collections.Generic;
using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.Utility;

namespace Renlarex.Dds.NativeInterface.Publication
{
    internal sealed class NativePublisher : NativeEntity, IListenerHolder
    {
        /// <summary>
        /// One static forwarder serves every publisher; it routes by native pointer, and being
        /// static keeps its delegates alive for the process lifetime.
        /// </summary>
        private static readonly PublisherListenerForwarder listenerForwarder =
            new PublisherListenerForwarder();

        public NativePublisher(NativeDomainParticipant participant,
            [MaybeNull] PublisherQos qos, object managedPublisher)
        {
            DDS_PublisherQos nativeQos;
            // A null qos means the participant's current default publisher QoS is used.
            if (qos == null)
            {
                participant.DefaultPublisherQos.ToNative(out nativeQos);
            }
            else
            {
                qos.ToNative(out nativeQos);
            }

            var entity = DDS_DomainParticipant.create_publisher(participant.Handle,
                nativeQos, default(DDS_PublisherListener), 0);
            // Finalized before the entity is checked, so it is freed even when creation failed.
            ReturnCode.CheckResult(DDS_PublisherQos.finalize(ref nativeQos));
            ReturnCode.CheckResult(entity);

            try
            {
                SetManagedEntity(entity, managedPublisher);
                Handle = new DDS_Publisher(entity, (ptr) =>
                {
                    ReleaseManagedEntity(ptr);
                    return ReturnCode.IsOk(DDS_DomainParticipant.delete_publisher(participant.Handle, ptr));
                });
                ReturnCode.CheckResult(Handle);
                GC.SuppressFinalize(Handle);
            }
            catch (Exception)
            {
                // Undoes the managed link and deletes the native publisher if wrapping fails.
                ReleaseManagedEntity(entity);
                DDS_DomainParticipant.delete_publisher(participant.Handle, entity);
                throw;
            }
        }

        /// <summary>
        /// Wraps a publisher owned by the participant, so disposal only releases the managed link
        /// and never deletes the native entity.
        /// </summary>
        public NativePublisher(IntPtr nativePublisher, object managedPublisher)
        {
            SetManagedEntity(nativePublisher, managedPublisher);
            Handle = new DDS_Publisher(nativePublisher, (ptr) =>
            {
                ReleaseManagedEntity(ptr);
                return true;
            });
            GC.SuppressFinalize(Handle);
        }

        public static NativePublisher GetImplicitPublisher(
            NativeDomainParticipant participant, object managedPublisher)
        {
            var entity = ReturnCode.CheckResult(
                DDS_DomainParticipant.get_implicit_publisher(participant.Handle));
            return new NativePublisher(entity, managedPublisher);
        }

        public DDS_Publisher Handle { get; }

        internal override IntPtr EntityHandle =>
            ReturnCode.CheckNotClosed(Handle, nameof(Publisher)).Ptr;

        public DataWriterQos DefaultDataWriterQos
        {
            get
            {
                DDS_DataWriterQos.initialize(out DDS_DataWriterQos qos);
                try
                {
                    ReturnCode.CheckResult(DDS_Publisher.get_default_datawriter_qos(Handle, ref qos));
                    return new DataWriterQos(ref qos);
                }
                finally
                {
                    DDS_DataWriterQos.finalize(ref qos);
                }
            }
            set
            {
                // Finalized before the result is checked, so it is freed either way.
                DDS_DataWriterQos qos = new DDS_DataWriterQos();
                value.ToNative(ref qos);
                var result = DDS_Publisher.set_default_datawriter_qos(Handle, qos);
                DDS_DataWriterQos.finalize(ref qos);
                ReturnCode.CheckResult(result);
            }
        }

        public PublisherQos Qos
        {
            get
            {
                DDS_PublisherQos.initialize(out DDS_PublisherQos qos);
                try
                {
                    ReturnCode.CheckResult(DDS_Publisher.get_qos(Handle, ref qos));
                    return new PublisherQos(ref qos);
                }
                finally
                {
                    DDS_PublisherQos.finalize(ref qos);
                }
            }
            set
            {
                value.ToNative(out DDS_PublisherQos qos);
                var result = DDS_Publisher.set_qos(Handle, qos);
                DDS_PublisherQos.finalize(ref qos);
                ReturnCode.CheckResult(result);
            }
        }

        /// <summary>
        /// The native writer of the given topic, or IntPtr.Zero when there is none.
        /// </summary>
        public IntPtr LookupDataWriter(string topicName)
        {
            using (CString topicNameString = topicName)
            {
                return DDS_Publisher.lookup_datawriter(Handle, topicNameString);
            }
        }

        /// <summary>
        /// The native writer with the given name, or IntPtr.Zero when there is none.
        /// </summary>
        public IntPtr LookupDataWriterByName(string writerName)
        {
            using (CString writerNameString = writerName)
            {
                return DDS_Publisher.lookup_datawriter_by_name(Handle, writerNameString);
            }
        }

        public void SetListener(StatusMask mask)
        {
            // Installs the shared forwarder; the mask selects which callbacks native code invokes.
            ReturnCode.CheckResult(DDS_Publisher.set_listenerI(Handle,
                listenerForwarder.publisherListener, (uint)mask, RENLAREXBool.False));
        }

        public IEnumerable<AnyDataWriter> GetAllDataWriters()
        {
            using (var writers = NativeDataWriter.CreateSequence())
            {
                ReturnCode.CheckResult(DDS_Publisher.get_all_datawriters(Handle, ref writers.Native));
                // Writers are converted to managed objects before the native sequence is freed.
                return writers.FromNative();
            }
        }

        public void SuspendPublications()
        {
            ReturnCode.CheckResult(DDS_Publisher.suspend_publications(Handle));
        }

        public void ResumePublications()
        {
            ReturnCode.CheckResult(DDS_Publisher.resume_publications(Handle));
        }

        public void BeginCoherentChanges()
        {
            ReturnCode.CheckResult(DDS_Publisher.begin_coherent_changes(Handle));
        }

        public void EndCoherentChanges()
        {
            ReturnCode.CheckResult(DDS_Publisher.end_coherent_changes(Handle));
        }

        public void WaitForAcknowledgments(Duration maxWait)
        {
            DDS_Duration_t nativeMaxWait = default;
            maxWait.ToNative(ref nativeMaxWait);
            ReturnCode.CheckResult(DDS_Publisher.wait_for_acknowledgments(Handle, nativeMaxWait));
        }

        public void WaitForAsynchronousPublishing(Duration maxWait)
        {
            DDS_Duration_t nativeMaxWait = default;
            maxWait.ToNative(ref nativeMaxWait);
            ReturnCode.CheckResult(DDS_Publisher.wait_for_asynchronous_publishing(Handle, nativeMaxWait));
        }

        /// <summary>Deletes all DataWriters of this publisher.</summary>
        public void DeleteContainedEntities()
        {
            ReturnCode.CheckResult(DDS_Publisher.delete_contained_entities(Handle));
        }

        public static NativeReferenceSeq<DDS_PublisherSeq, Publisher> CreateSequence()
        {
            return new NativeReferenceSeq<DDS_PublisherSeq, Publisher>(NativeStorage);
        }

        internal override void Dispose(bool freeManagedResources)
        {
            Disposed = true;
            // Native deletion only runs on explicit dispose.
            if (freeManagedResources && !Handle.IsInvalid)
            {
                Handle.Dispose();
            }
        }
    }

    /// <summary>
    /// Routes the writer callbacks received through a publisher listener to the managed
    /// publisher of the writer that raised them, as SubscriberListenerForwarder does for readers.
    /// </summary>
    internal sealed class PublisherListenerForwarder : DataWriterListenerForwarder
    {
        internal DDS_PublisherListener publisherListener;

        internal PublisherListenerForwarder()
        {
            // The writer callbacks of the base forwarder serve as the publisher's callbacks.
            publisherListener.as_datawriterlistener = writerListener;
        }

        private static void Forward(IntPtr nativeWriter, Action<AnyDataWriter> invoke)
        {
            // Exceptions must not reach native code, so they are logged.
            try
            {
                var writer = NativeEntity.GetManagedEntity<AnyDataWriter>(nativeWriter, false);
                // A writer with no managed counterpart drops the event.
                if (writer != null)
                {
                    invoke(writer);
                }
            }
            catch (Exception e)
            {
                Renlarex.NativeInterface.Config.Log.Error(e, "An exception was thrown");
            }
        }

        private protected override void OnLivelinessLostCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_LivelinessLostStatus status)
        {
            var managed = new LivelinessLostStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeLivelinessLost(w, managed));
        }

        private protected override void OnOfferedIncompatibleQosCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedIncompatibleQosStatus status)
        {
            var managed = new OfferedIncompatibleQosStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeOfferedIncompatibleQos(w, managed));
        }

        private protected override void OnOfferedDeadlineMissedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_OfferedDeadlineMissedStatus status)
        {
            var managed = new OfferedDeadlineMissedStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeOfferedDeadlineMissed(w, managed));
        }

        private protected override void OnPublicationMatchedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_PublicationMatchedStatus status)
        {
            var managed = new PublicationMatchedStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokePublicationMatched(w, managed));
        }

        private protected override void OnReliableReaderActivityChangedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ReliableReaderActivityChangedStatus status)
        {
            var managed = new ReliableReaderActivityChangedStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeReliableReaderActivityChanged(w, managed));
        }

        private protected override void OnReliableWriterCacheChangedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ReliableWriterCacheChangedStatus status)
        {
            var managed = new ReliableWriterCacheChangedStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeReliableWriterCacheChanged(w, managed));
        }

        private protected override void OnServiceRequestAcceptedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_ServiceRequestAcceptedStatus status)
        {
            var managed = new ServiceRequestAcceptedStatus(ref status);
            Forward(nativeWriter, w => w.Publisher.InvokeServiceRequestAccepted(w, managed));
        }

        private protected override void OnApplicationAcknowledgementReceivedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_AcknowledgmentInfo info)
        {
            var managed = new AcknowledgmentInfo(ref info);
            Forward(nativeWriter, w => w.Publisher.InvokeApplicationAcknowledgementReceived(w, managed));
        }

        private protected override void OnInstanceReplacedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_InstanceHandle_t handle)
        {
            var managed = new InstanceHandle(ref handle);
            Forward(nativeWriter, w => w.Publisher.InvokeInstanceReplaced(w, managed));
        }

        private protected override void OnSampleRemovedCallback(IntPtr listenerData, IntPtr nativeWriter, ref DDS_Cookie_t cookie)
        {
            var managed = new Cookie(ref cookie);
            Forward(nativeWriter, w => w.Publisher.InvokeSampleRemoved(w, managed));
        }
    }
}
