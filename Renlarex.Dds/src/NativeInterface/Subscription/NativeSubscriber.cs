using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.NativeInterface.Subscription {
    /// <summary>
    /// Wraps a native subscriber and links it to its managed subscriber so native callbacks can
    /// find it.
    /// </summary>
    internal sealed class NativeSubscriber : NativeEntity, IListenerHolder {
        /// <summary>
        /// One static forwarder serves every subscriber; it routes by native pointer, and being
        /// static keeps its delegates alive for the process lifetime.
        /// </summary>
        private static readonly SubscriberListenerForwarder listenerForwarder =
            new SubscriberListenerForwarder();

        public NativeSubscriber(NativeDomainParticipant participant,
            [MaybeNull] SubscriberQos qos, object managedSubscriber) {
            DDS_SubscriberQos nativeQos = new DDS_SubscriberQos();
            // A null qos means the participant's current default subscriber QoS is used.
            if (qos == null) {
                participant.DefaultSubscriberQos.ToNative(out nativeQos);
            } else {
                qos.ToNative(out nativeQos);
            }

            var entity = DDS_DomainParticipantExt.create_subscriber(participant.Handle,
                nativeQos, IntPtr.Zero, 0);
            // The native QoS is finalized before checking the entity so it is freed even when
            // creation failed.
            ReturnCode.CheckResult(DDS_SubscriberQos.finalize(ref nativeQos));
            ReturnCode.CheckResult(entity);

            try {
                SetManagedEntity(entity, managedSubscriber);
                // Deleting the subscriber through this handle also releases the managed entity
                // link.
                Handle = new DDS_Subscriber(entity, (ptr) => {
                    ReleaseManagedEntity(ptr);
                    return ReturnCode.IsOk(DDS_DomainParticipant.delete_subscriber(participant.Handle, ptr));
                });
                ReturnCode.CheckResult(Handle);
                GC.SuppressFinalize(Handle);
            } catch (Exception) {
                // Undoes the managed link and deletes the native subscriber if wrapping fails.
                ReleaseManagedEntity(entity);
                DDS_DomainParticipant.delete_subscriber(participant.Handle, entity);
                throw;
            }
        }

        /// <summary>
        /// Wraps a subscriber owned by the participant, so disposal only releases the managed link
        /// and never deletes the native entity.
        /// </summary>
        public NativeSubscriber(IntPtr nativeSubscriber, object managedSubscriber) {
            SetManagedEntity(nativeSubscriber, managedSubscriber);
            Handle = new DDS_Subscriber(nativeSubscriber, (ptr) => {
                ReleaseManagedEntity(ptr);
                return true;
            });
            GC.SuppressFinalize(Handle);
        }

        public static NativeSubscriber GetImplicitSubscriber(
            NativeDomainParticipant participant, object managedSubscriber) {
            var entity = ReturnCode.CheckResult(
                DDS_DomainParticipant.get_implicit_subscriber(participant.Handle));
            return new NativeSubscriber(entity, managedSubscriber);
        }

        public static NativeSubscriber GetBuiltinSubscriber(
            NativeDomainParticipant participant, object managedSubscriber) {
            var entity = ReturnCode.CheckResult(
                DDS_DomainParticipant.get_builtin_subscriber(participant.Handle));
            return new NativeSubscriber(entity, managedSubscriber);
        }

        public DataReaderQos DefaultDataReaderQos {
            get {
                DDS_DataReaderQos qos;
                DDS_DataReaderQos.initialize(out qos);
                try {
                    ReturnCode.CheckResult(DDS_Subscriber.get_default_datareader_qos(Handle, ref qos));
                    return new DataReaderQos(ref qos);
                } finally {
                    DDS_DataReaderQos.finalize(ref qos);
                }
            }
            set {
                // The native QoS is finalized before checking the result, so it is freed whether
                // or not the set call succeeded.
                DDS_DataReaderQos qos = new DDS_DataReaderQos();
                value.ToNative(ref qos);
                var result = DDS_Subscriber.set_default_datareader_qos(Handle, qos);
                DDS_DataReaderQos.finalize(ref qos);
                ReturnCode.CheckResult(result);
            }
        }

        public SubscriberQos Qos {
            get {
                DDS_SubscriberQos qos;
                DDS_SubscriberQos.initialize(out qos);
                try {
                    ReturnCode.CheckResult(DDS_Subscriber.get_qos(Handle, ref qos));
                    return new SubscriberQos(ref qos);
                } finally {
                    DDS_SubscriberQos.finalize(ref qos);
                }
            }
            set {
                DDS_SubscriberQos qos = new DDS_SubscriberQos();
                value.ToNative(out qos);
                var result = DDS_Subscriber.set_qos(Handle, qos);
                DDS_SubscriberQos.finalize(ref qos);
                ReturnCode.CheckResult(result);
            }
        }

        /// <summary>
        /// Gets a pointer to an existing DataReader with the provided topic name.
        /// If no such DataReader exists, returns IntPtr.Zero.
        /// </summary>
        public IntPtr LookupDataReader(string topicName) {
            using (CString topicNameString = topicName) {
                return DDS_Subscriber.lookup_datareader(Handle, topicNameString);
            }
        }

        /// <summary>
        /// Gets a pointer to an existing DataReader with the provided name.
        /// If no such DataReader exists, returns IntPtr.Zero.
        /// </summary>
        public IntPtr LookupDataReaderByName(string readerName) {
            using (CString readerNameString = readerName) {
                return DDS_Subscriber.lookup_datareader_by_name(Handle, readerNameString);
            }
        }

        /// <summary>
        /// Sets the Subscriber listener.
        /// Whenever the DDS needs to invoke a listener callback, it will 
        /// use this handle.
        /// </summary>
        public void SetListener(StatusMask mask) {

            // Installs the shared forwarder; the mask selects which status callbacks native code
            // invokes.
            var ret = DDS_Subscriber.set_listenerI(Handle, listenerForwarder.subscriberListener,
                (uint)mask, RENLAREXBool.False);
            ReturnCode.CheckResult(ret);
        }

        public DDS_Subscriber Handle { get; }

        internal override IntPtr EntityHandle =>
            ReturnCode.CheckNotClosed(Handle, nameof(Subscriber)).Ptr;

        /// <summary>
        /// Get all the known DataReaders
        /// </summary>
        public IEnumerable<AnyDataReader> GetAllDataReaders() {
            using (var readers = NativeDataReader.CreateSequence()) {
                ReturnCode.CheckResult(DDS_Subscriber.get_all_datareaders(Handle, ref readers.Native));
                // Readers are converted to managed objects before the native sequence is freed.
                return readers.FromNative();
            }
        }

        /// <summary>
        /// Gets the DataReaders that have samples in the given state.
        /// </summary>
        /// <param name="state">The sample, view and instance states to match.</param>
        /// <returns> Sequence of DataReaders </returns>
        public IEnumerable<AnyDataReader> GetDataReaders(Omg.Dds.Subscription.DataState state) {
            using (var readers = NativeDataReader.CreateSequence()) {
                ReturnCode.CheckResult(DDS_Subscriber.get_datareaders(Handle, ref readers.Native, (uint)state.Sample,
                    (uint)state.View, (uint)state.Instance));
                return readers.FromNative();
            }
        }
        /// <summary>
        /// This operation is used by an application to indicate to the Subscriber 
        /// that a block of data updates should be ‘grouped’ and treated as if on a single logical timestamp.
        /// </summary>
        public void BeginAccess() {
            ReturnCode.CheckResult(DDS_Subscriber.begin_access(Handle));
        }

        /// <summary>
        /// This operation is used to indicate the application has completed 
        /// the access initiated with the begin_access operation.
        /// </summary>
        public void EndAccess() {
            ReturnCode.CheckResult(DDS_Subscriber.end_access(Handle));
        }

        public void NotifyDataReaders() {
            ReturnCode.CheckResult(DDS_Subscriber.notify_datareaders(Handle));
        }

        /**
         * Deletes all DataReaders.
         * 
         * @throws PreconditionNotMetException if one of the Readers has outstanding 
         * read/take operations for which delete_contained_entities is called.
         */
        public void DeleteContainedEntities() {
            ReturnCode.CheckResult(DDS_Subscriber.delete_contained_entities(Handle));
        }

        public static NativeReferenceSeq<DDS_SubscriberSeq, Subscriber> CreateSequence() {
            return new NativeReferenceSeq<DDS_SubscriberSeq, Subscriber>(NativeStorage);
        }

        internal override void Dispose(bool freeManagedResources) {
            Disposed = true;
            // Native deletion only runs on explicit dispose.
            if (freeManagedResources && !Handle.IsInvalid) {
                Handle.Dispose();
            }
        }
    }
}
