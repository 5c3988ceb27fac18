/*
 * Wraps one native DDS data writer in a managed object. The constructor creates the native writer
 * disabled under the given native publisher and binds it to the managed writer object. The other
 * members follow one pattern: convert managed arguments to native structures, call the native
 * writer, check the return code, then convert the result back. Samples cross the boundary through
 * an injected provider: each operation gets a native sample pointer for the managed object and
 * hands it back after the call. Native QoS, parameter, status and sequence structures are
 * finalized after use, mostly in finally blocks. Deletion goes through the publisher's native
 * handle.
 */
using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Utility;

namespace Renlarex.Dds.NativeInterface.Publication
{
    /// <summary>
    /// Implements IListenerHolder through SetListener, which installs the shared forwarder's native
    /// listener on this writer's handle.
    /// </summary>
    internal sealed class NativeDataWriter :
        NativeEntity,
        IListenerHolder
    {
        /// <summary>
        /// A single static instance is shared by every writer of this class. SetListener passes its
        /// writerListener field by reference, so all writers register the same native listener
        /// structure.
        /// </summary>
        private static readonly DataWriterListenerForwarder listenerForwarder =
            new DataWriterListenerForwarder();

        /// <summary>
        /// Kept so the native writer can be deleted through its owning publisher. Both DeleteNative
        /// and TryDeleteNative call delete_datawriter with publisher.Handle.
        /// </summary>
        private readonly NativePublisher publisher;

        /// <summary>
        /// Turns managed samples or key holders into native sample pointers. Each GetHandle call
        /// below is paired with a ReleaseHandle call once the native call has returned.
        /// </summary>
        private readonly INativeSampleHandleProvider nativeSampleHandleProvider;

        public NativeDataWriter(
            NativePublisher publisher,
            NativeTopic topic,
            [MaybeNull] DataWriterQos qos,
            INativeSampleHandleProvider nativeSampleHandleProvider,
            out bool needsEnable,
            object managedWriter)
        {
            needsEnable = false;
            this.publisher = publisher;
            this.nativeSampleHandleProvider = nativeSampleHandleProvider;
            var nativeQos = new Generated.DDS_DataWriterQos();
            // A null qos means the publisher's current DefaultDataWriterQos is copied into the
            // native structure in its place.
            if (qos is null)
            {
                publisher.DefaultDataWriterQos.ToNative(ref nativeQos);
            }
            else
            {
                qos.ToNative(ref nativeQos);
            }

            DDS_Boolean nativeNeedsEnable = DDS_Boolean.False;
            // The writer is created disabled, with no listener pointer and a zero status mask. The
            // native side writes into nativeNeedsEnable whether the caller still has to enable the
            // entity. A listener is attached later through SetListener.
            var ptr = DDS_PublisherExt.create_datawriter_disabledI(
                publisher.Handle,
                ref nativeNeedsEnable,
                topic.Handle,
                in nativeQos,
                IntPtr.Zero,
                0U);
            needsEnable = nativeNeedsEnable.FromNative();
            // The native QoS copy is finalized before either result is checked, so its memory is
            // released whether or not creation succeeded. The finalize result is checked before
            // the created pointer.
            var result = Generated.DDS_DataWriterQos.finalize(ref nativeQos);
            ReturnCode.CheckResult(result);
            ReturnCode.CheckResult(ptr);
            // From here on the native writer exists. If binding the managed object or wrapping the
            // pointer throws, the catch deletes the native writer and rethrows.
            try
            {
                SetManagedEntity(ptr, managedWriter);
                // The wrapper gets TryDeleteNative as its release callback, so releasing the
                // handle deletes the writer through the publisher.
                Handle = new Generated.DDS_DataWriter(ptr, TryDeleteNative);
                ReturnCode.CheckResult(Handle);
                // Stops the handle object's finalizer from running. Native deletion is then left
                // to Dispose(bool) or to an explicit release of the handle.
                GC.SuppressFinalize(Handle);
            }
            catch (Exception)
            {
                TryDeleteNative(ptr);
                throw;
            }
        }

        /// <summary>
        /// The getter initializes a native QoS, fills it from the writer, copies it into a managed
        /// DataWriterQos, and finalizes the native copy in finally. The setter converts the value,
        /// sets it, and finalizes before checking the result, so native memory is freed even when
        /// set_qos fails.
        /// </summary>
        internal DataWriterQos Qos
        {
            get
            {
                Generated.DDS_DataWriterQos.initialize(out var qos);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_qos(
                            Handle,
                            ref qos));

                    return new DataWriterQos(ref qos);
                }
                finally
                {
                    Generated.DDS_DataWriterQos.finalize(ref qos);
                }
            }
            set
            {
                Generated.DDS_DataWriterQos native = new Generated.DDS_DataWriterQos();
                value.ToNative(ref native);
                var result =
                    Generated.DDS_DataWriter.set_qos(
                        Handle,
                        in native);

                Generated.DDS_DataWriterQos.finalize(ref native);
                ReturnCode.CheckResult(result);
            }
        }

        /// <summary>
        /// Installs the shared forwarder listener for the statuses in statusMask. The mask is cast
        /// straight to uint for the native call, and the last argument is passed as False.
        /// </summary>
        public void SetListener(StatusMask statusMask) =>
            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.set_listenerI(
                    Handle,
                    in listenerForwarder.writerListener,
                    (uint)statusMask,
                    Helpers.RENLAREXBool.False));

        /// <summary>
        /// Plain write: no source timestamp, no filter parameters and a nil instance handle. The
        /// sample handle is released before the return code is checked, so a failing write still
        /// gives the handle back.
        /// </summary>
        public void Write(object sample)
        {
            var nSample = nativeSampleHandleProvider.GetHandle(sample);
            var dataWriter = Handle;
            var sourceTimestamp = IntPtr.Zero;
            var filterParams = IntPtr.Zero;
            var samplePtr = nSample.samplePtr;
            var instanceHandle = DDS_InstanceHandle_t.Nil;
            var result = DDS_DataWriterExt.write_untyped_generalI(
                dataWriter,
                sourceTimestamp,
                filterParams,
                samplePtr,
                in instanceHandle);

            nativeSampleHandleProvider.ReleaseHandle(nSample);
            ReturnCode.CheckResult(result);
        }

        /// <summary>
        /// Write with an explicit instance handle. The finally block gives the sample handle back
        /// even when converting the instance handle or checking the result throws.
        /// </summary>
        public void Write(
            object sample,
            in InstanceHandle instanceHandle)
        {
            var nSample = nativeSampleHandleProvider.GetHandle(sample);

            try
            {
                instanceHandle.ToNative(out var nativeInstanceHandle);
                ReturnCode.CheckResult(
                    DDS_DataWriterExt.write_untyped_generalI(
                        Handle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        nSample.samplePtr,
                        in nativeInstanceHandle));
            }
            finally
            {
                nativeSampleHandleProvider.ReleaseHandle(nSample);
            }
        }

        /// <summary>
        /// Write with WriteParams: the parameters are converted before the sample handle is taken.
        /// When ReplaceAuto is set, values the native call wrote into nativeParams are copied back
        /// into parameters after a successful write, so the caller can read them.
        /// </summary>
        public void Write(
            object sample,
            WriteParams parameters)
        {
            parameters.ToNative(out var nativeParams);

            try
            {
                var nSample = nativeSampleHandleProvider.GetHandle(sample);
                var ret = DDS_DataWriterExt.write_w_params_untyped_generalI(
                    Handle,
                    IntPtr.Zero,
                    nSample.samplePtr,
                    ref nativeParams);

                // The sample handle is released before the result check, as in the plain Write.
                nativeSampleHandleProvider.ReleaseHandle(nSample);
                ReturnCode.CheckResult(ret);

                if (parameters.ReplaceAuto)
                {
                    parameters.FromNativeAuto(ref nativeParams);
                }
            }
            finally
            {
                Generated.DDS_WriteParams_t.finalize(ref nativeParams);
            }
        }

        /// <summary>
        /// Disposes an instance by handle alone. The three zero pointers stand in for timestamp,
        /// filter parameters and sample, so the instance handle is the only thing that identifies
        /// the instance.
        /// </summary>
        internal void DisposeInstance(
            in InstanceHandle instanceHandle)
        {
            instanceHandle.ToNative(out var nativeInstanceHandle);
            ReturnCode.CheckResult(
                DDS_DataWriterExt.dispose_untyped_generalI(
                    Handle,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    in nativeInstanceHandle));
        }

        /// <summary>
        /// Dispose driven by WriteParams. It follows the Write-with-params pattern: check the
        /// result, copy automatic values back when ReplaceAuto is set, and finalize the native
        /// parameters in finally.
        /// </summary>
        internal void DisposeInstance(
            WriteParams parameters)
        {
            parameters.ToNative(out var nativeParams);

            try
            {
                ReturnCode.CheckResult(
                    DDS_DataWriterExt.dispose_w_params_untyped_generalI(
                        Handle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        ref nativeParams));

                if (parameters.ReplaceAuto)
                {
                    parameters.FromNativeAuto(ref nativeParams);
                }
            }
            finally
            {
                Generated.DDS_WriteParams_t.finalize(ref nativeParams);
            }
        }

        /// <summary>
        /// The native call returns the registered instance handle directly, with no return code to
        /// check. The sample handle is released before the native handle is converted to a managed
        /// InstanceHandle.
        /// </summary>
        internal InstanceHandle RegisterInstance(object sample)
        {
            var nSample = nativeSampleHandleProvider.GetHandle(sample);
            var nativeHandle = DDS_DataWriterExt.register_instance_untypedI(
                    Handle,
                    nSample.samplePtr);
            nativeSampleHandleProvider.ReleaseHandle(nSample);

            return Dds.Core.InstanceHandle.FromNative(ref nativeHandle);
        }

        internal InstanceHandle RegisterInstance(
            object sample,
            WriteParams parameters)
        {
            parameters.ToNative(out var nativeParams);

            try
            {
                var nSample = nativeSampleHandleProvider.GetHandle(sample);
                DDS_DataWriterExt.register_instance_w_params_untypedI(
                    Handle,
                    nSample.samplePtr,
                    ref nativeParams);
                nativeSampleHandleProvider.ReleaseHandle(nSample);
                if (parameters.ReplaceAuto)
                {
                    parameters.FromNativeAuto(ref nativeParams);
                }

                // The registered handle is read from the handle field of the params, which the
                // native call fills in; the call's own return value is not used. It is copied out
                // before the params are finalized.
                return Dds.Core.InstanceHandle.FromNative(ref nativeParams.handle);
            }
            finally
            {
                Generated.DDS_WriteParams_t.finalize(ref nativeParams);
            }
        }

        /// <summary>
        /// Converts maxWait into a native duration and passes it to the native wait. A non-OK
        /// return surfaces as an exception through CheckResult.
        /// </summary>
        internal void WaitForAsynchronousPublishing(
            Omg.Dds.Core.Duration maxWait)
        {
            Generated.DDS_Duration_t native = new Generated.DDS_Duration_t();
            maxWait.ToNative(ref native);

            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.wait_for_asynchronous_publishing(
                    Handle,
                    in native));
        }

        /// <summary>
        /// ret starts as False and is overwritten by the native call. It is only returned after the
        /// return code has passed the check.
        /// </summary>
        internal bool IsSampleAppAcknowledged(in SampleIdentity sampleId)
        {
            sampleId.ToNative(out var nativeSampleId);
            DDS_Boolean ret = DDS_Boolean.False;

            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.is_sample_app_acknowledged(
                    Handle,
                    ref ret,
                    in nativeSampleId));

            return ret.FromNative();
        }

        /// <summary>
        /// Reports that this writer is alive by calling the native assert_liveliness. A failure
        /// code throws.
        /// </summary>
        internal void AssertLiveliness() =>
            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.assert_liveliness(Handle));

        /// <summary>
        /// Same conversion as WaitForAsynchronousPublishing: maxWait becomes a native duration and
        /// the return code is checked.
        /// </summary>
        internal void WaitForAcknowledgments(
            Omg.Dds.Core.Duration maxWait)
        {
            Generated.DDS_Duration_t native = new Generated.DDS_Duration_t();
            maxWait.ToNative(ref native);

            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.wait_for_acknowledgments(
                    Handle,
                    in native));
        }

        /// <summary>
        /// Protocol status for one matched subscription, picked by instance handle. The managed
        /// copy is built before finally finalizes the native struct, and the finalize result is
        /// checked too. If finalize fails it throws, replacing any result or exception from the try
        /// block.
        /// </summary>
        internal DataWriterProtocolStatus GetMatchedSubscriptionDataWriterProtocolStatus(
            in InstanceHandle subscriptionHandle)
        {
            subscriptionHandle.ToNative(out var nativeSubscriptionHandle);
            Generated.DDS_DataWriterProtocolStatus.initialize(out var status);

            try
            {
                ReturnCode.CheckResult(
                    Generated.DDS_DataWriter.get_matched_subscription_datawriter_protocol_status(
                        Handle,
                        ref status,
                        in nativeSubscriptionHandle));

                return new DataWriterProtocolStatus(ref status);
            }
            finally
            {
                ReturnCode.CheckResult(
                    Generated.DDS_DataWriterProtocolStatus.finalize(ref status));
            }
        }

        /// <summary>
        /// Passes the flush request to the native writer and throws on a non-OK code.
        /// </summary>
        internal void Flush() =>
            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.flush(Handle));

        /// <summary>
        /// Unregisters by instance handle only; the zero pointers fill the timestamp and
        /// filter-parameter slots.
        /// </summary>
        internal void UnregisterInstance(in InstanceHandle instanceHandle)
        {
            instanceHandle.ToNative(out var nativeHandle);
            ReturnCode.CheckResult(
                DDS_DataWriterExt.unregister_instance_untyped_generalI(
                    Handle,
                    IntPtr.Zero,
                    IntPtr.Zero,
                    in nativeHandle));
        }

        /// <summary>
        /// Unregister driven by WriteParams. Unlike dispose and register, it copies no automatic
        /// values back, but it still finalizes the native parameters in finally.
        /// </summary>
        internal void UnregisterInstance(WriteParams parameters)
        {
            parameters.ToNative(out var nativeParams);

            try
            {
                ReturnCode.CheckResult(
                    DDS_DataWriterExt.unregister_instance_w_params_untyped_generalI(
                        Handle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        ref nativeParams));
            }
            finally
            {
                Generated.DDS_WriteParams_t.finalize(ref nativeParams);
            }
        }

        /// <summary>
        /// The native lookup returns a handle rather than a return code, so nothing is checked.
        /// Whatever handle comes back, nil or not, is wrapped with the InstanceHandle constructor.
        /// </summary>
        internal InstanceHandle LookupInstance(object keyHolder)
        {
            var nKeyHolder = nativeSampleHandleProvider.GetHandle(keyHolder);
            var nativeHandle = Generated.DDS_DataWriter.lookup_instance_untypedI(
                Handle,
                nKeyHolder.samplePtr);
            nativeSampleHandleProvider.ReleaseHandle(nKeyHolder);

            return new InstanceHandle(ref nativeHandle);
        }

        /// <summary>
        /// Asks the native writer to fill the key holder's native sample with the key of
        /// instanceHandle, then releases the key holder's handle.
        /// </summary>
        internal void GetKeyValue(
            object keyHolder,
            InstanceHandle instanceHandle)
        {
            instanceHandle.ToNative(out var nativeInstanceHandle);
            var nKeyHolder = nativeSampleHandleProvider.GetHandle(keyHolder);

            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.get_key_value_untypedI(
                    Handle,
                    nKeyHolder.samplePtr,
                    in nativeInstanceHandle));
            nativeSampleHandleProvider.ReleaseHandle(nKeyHolder);
        }

        /// <summary>
        /// Set once by the constructor. It stays the same object after Dispose marks it invalid, so
        /// EntityHandle's closed check relies on its state.
        /// </summary>
        internal Generated.DDS_DataWriter Handle { get; }

        /// <summary>
        /// The native sequence is converted to managed handles inside the using block, and only
        /// then is the wrapper disposed.
        /// </summary>
        internal IEnumerable<InstanceHandle> GetMatchedSubscriptions()
        {
            using (var seq =
                NativeSeqWrapper<Generated.DDS_InstanceHandleSeq, DDS_InstanceHandle_t>
                    .CreateEmpty())
            {
                ReturnCode.CheckResult(
                    Generated.DDS_DataWriter.get_matched_subscriptions(
                        Handle,
                        ref seq.Native));

                return seq.FromNative(Dds.Core.InstanceHandle.FromNativeDelegate);
            }
        }

        /// <summary>
        /// A BAD_PARAMETER return is read as "no data for this handle" and yields null. Any other
        /// non-OK code throws. The native builtin-topic struct is finalized on every path,
        /// including the early null return.
        /// </summary>
        [return: MaybeNull]
        public SubscriptionBuiltinTopicData TryGetMatchedSubscriptionData(
            in InstanceHandle subscriptionHandle)
        {
            subscriptionHandle.ToNative(out var nativeSubscriptionHandle);
            Generated.DDS_SubscriptionBuiltinTopicData.initialize(
                    out var subscriptionData);

            try
            {
                var ret = Generated.DDS_DataWriter.get_matched_subscription_data(
                    Handle,
                    ref subscriptionData,
                    in nativeSubscriptionHandle);
                if (ret == Generated.DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER)
                {
                    return null;
                }

                ReturnCode.CheckResult(ret);

                return new SubscriptionBuiltinTopicData(ref subscriptionData);
            }
            finally
            {
                Generated.DDS_SubscriptionBuiltinTopicData.finalize(
                    ref subscriptionData);
            }
        }

        /// <summary>
        /// Throwing variant of the method above: a null result is turned back into the
        /// BAD_PARAMETER error through CheckResult. Callers get the same exception a direct native
        /// failure would raise.
        /// </summary>
        public SubscriptionBuiltinTopicData GetMatchedSubscriptionData(
            in InstanceHandle subscriptionHandle)
        {
            var data = TryGetMatchedSubscriptionData(in subscriptionHandle);

            if (data is null)
            {
                ReturnCode.CheckResult(Generated.DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }

            return data;
        }

        /// <summary>
        /// Same null-on-BAD_PARAMETER rule as TryGetMatchedSubscriptionData, applied to the matched
        /// subscription's participant data.
        /// </summary>
        [return: MaybeNull]
        public ParticipantBuiltinTopicData TryGetMatchedSubscriptionParticipantData(
            in InstanceHandle subscriptionHandle)
        {
            subscriptionHandle.ToNative(out var nativeSubscriptionHandle);
            Generated.DDS_ParticipantBuiltinTopicData.initialize(
                out var participantData);

            try
            {
                var ret = Generated.DDS_DataWriter.get_matched_subscription_participant_data(
                    Handle,
                    ref participantData,
                    in nativeSubscriptionHandle);

                if (ret == Generated.DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER)
                {
                    return null;
                }

                ReturnCode.CheckResult(ret);

                return new ParticipantBuiltinTopicData(ref participantData);
            }
            finally
            {
                Generated.DDS_ParticipantBuiltinTopicData.finalize(
                    ref participantData);
            }
        }

        /// <summary>
        /// Throwing counterpart: a null from the Try method becomes a BAD_PARAMETER exception.
        /// </summary>
        public ParticipantBuiltinTopicData GetMatchedSubscriptionParticipantData(
            in InstanceHandle subscriptionHandle)
        {
            var data = TryGetMatchedSubscriptionParticipantData(in subscriptionHandle);

            if (data is null)
            {
                ReturnCode.CheckResult(Generated.DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }

            return data;
        }

        /// <summary>
        /// Locator-based lookup of protocol status. Both the status and the converted native
        /// locator are initialized before the try, so the finally block can finalize both.
        /// </summary>
        public DataWriterProtocolStatus GetMatchedSubscriptionDataWriterProtocolStatus(
            in Locator locator)
        {
            Generated.DDS_DataWriterProtocolStatus.initialize(out var status);
            DDS_Locator_t.initialize(out var nativeLocator);
            locator.ToNative(ref nativeLocator);

            try
            {
                ReturnCode.CheckResult(
                    DDS_DataWriterExt
                        .get_matched_subscription_datawriter_protocol_status_by_locator(
                            Handle,
                            ref status,
                            in nativeLocator));

                return new DataWriterProtocolStatus(ref status);
            }
            finally
            {
                Generated.DDS_DataWriterProtocolStatus.finalize(ref status);
                DDS_Locator_t.finalize(ref nativeLocator);
            }
        }

        /// <summary>
        /// ret defaults to False and is overwritten by the native call. A non-OK code throws before
        /// it is returned.
        /// </summary>
        public bool IsMatchedSubscriptionActive(
            in InstanceHandle subscriptionHandle)
        {
            DDS_Boolean ret = DDS_Boolean.False;
            subscriptionHandle.ToNative(out DDS_InstanceHandle_t native);

            ReturnCode.CheckResult(
                Generated.DDS_DataWriter.is_matched_subscription_active(
                    Handle,
                    ref ret,
                    in native));

            return ret.FromNative();
        }

        /// <summary>
        /// The locators are converted to managed values before finally finalizes the native
        /// sequence.
        /// </summary>
        public IEnumerable<Locator> GetMatchedSubscriptionLocators()
        {
            Generated.DDS_LocatorSeq.initialize(out var seq);
            try
            {
                ReturnCode.CheckResult(
                    Generated.DDS_DataWriter.get_matched_subscription_locators(
                        Handle,
                        ref seq));

                return seq.FromNative(Locator.FromNativeDelegate);
            }
            finally
            {
                Generated.DDS_LocatorSeq.finalize(ref seq);
            }
        }

        /// <summary>
        /// Each status property below uses one pattern: initialize the native status, fetch it,
        /// copy it into the managed type, and finalize in finally. This property and the next three
        /// ignore the finalize result. The protocol, cache, reliability and service-request
        /// properties check it, so a failed finalize throws there.
        /// </summary>
        internal LivelinessLostStatus LivelinessLostStatus
        {
            get
            {
                Generated.DDS_LivelinessLostStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_liveliness_lost_status(
                            Handle,
                            ref native));

                    return new LivelinessLostStatus(ref native);
                }
                finally
                {
                    Generated.DDS_LivelinessLostStatus.finalize(ref native);
                }
            }
        }

        internal OfferedDeadlineMissedStatus OfferedDeadlineMissedStatus
        {
            get
            {
                Generated.DDS_OfferedDeadlineMissedStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_offered_deadline_missed_status(
                            Handle,
                            ref native));

                    return new OfferedDeadlineMissedStatus(ref native);
                }
                finally
                {
                    Generated.DDS_OfferedDeadlineMissedStatus.finalize(ref native);
                }
            }
        }

        internal OfferedIncompatibleQosStatus OfferedIncompatibleQosStatus
        {
            get
            {
                Generated.DDS_OfferedIncompatibleQosStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_offered_incompatible_qos_status(
                            Handle,
                            ref native));

                    return new OfferedIncompatibleQosStatus(ref native);
                }
                finally
                {
                    Generated.DDS_OfferedIncompatibleQosStatus.finalize(ref native);
                }
            }
        }

        internal PublicationMatchedStatus PublicationMatchedStatus
        {
            get
            {
                Generated.DDS_PublicationMatchedStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_publication_matched_status(
                            Handle,
                            ref native));

                    return new PublicationMatchedStatus(ref native);
                }
                finally
                {
                    Generated.DDS_PublicationMatchedStatus.finalize(ref native);
                }
            }
        }

        internal DataWriterProtocolStatus DataWriterProtocolStatus
        {
            get
            {
                Generated.DDS_DataWriterProtocolStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_datawriter_protocol_status(
                            Handle,
                            ref native));

                    return new DataWriterProtocolStatus(ref native);
                }
                finally
                {
                    // A failing finalize throws from the finally block, replacing a value already
                    // being returned.
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriterProtocolStatus.finalize(ref native));
                }
            }
        }

        internal DataWriterCacheStatus DataWriterCacheStatus
        {
            get
            {
                Generated.DDS_DataWriterCacheStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_datawriter_cache_status(
                            Handle,
                            ref native));

                    return new DataWriterCacheStatus(ref native);
                }
                finally
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriterCacheStatus.finalize(ref native));
                }
            }
        }

        internal ReliableReaderActivityChangedStatus ReliableReaderActivityChangedStatus
        {
            get
            {
                Generated.DDS_ReliableReaderActivityChangedStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_reliable_reader_activity_changed_status(
                            Handle,
                            ref native));

                    return new ReliableReaderActivityChangedStatus(ref native);
                }
                finally
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_ReliableReaderActivityChangedStatus.finalize(ref native));
                }
            }
        }

        internal ReliableWriterCacheChangedStatus ReliableWriterCacheChangedStatus
        {
            get
            {
                Generated.DDS_ReliableWriterCacheChangedStatus.initialize(out var native);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_reliable_writer_cache_changed_status(
                            Handle,
                            ref native));

                    return new ReliableWriterCacheChangedStatus(ref native);
                }
                finally
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_ReliableWriterCacheChangedStatus.finalize(ref native));
                }
            }
        }

        internal ServiceRequestAcceptedStatus ServiceRequestAcceptedStatus
        {
            get
            {
                Generated.DDS_ServiceRequestAcceptedStatus.initialize(out var status);
                try
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_DataWriter.get_service_request_accepted_status(
                            Handle,
                            ref status));

                    return new ServiceRequestAcceptedStatus(ref status);
                }
                finally
                {
                    ReturnCode.CheckResult(
                        Generated.DDS_ServiceRequestAcceptedStatus.finalize(ref status));
                }
            }
        }

        /// <summary>
        /// CheckNotClosed is handed the handle and the name "DataWriter" before the raw pointer is
        /// read.
        /// </summary>
        internal override IntPtr EntityHandle =>
            ReturnCode.CheckNotClosed(
                Handle,
                "DataWriter")
            .Ptr;

        /// <summary>
        /// Builds a sequence that maps native writer pointers to AnyDataWriter, using the base
        /// class's NativeStorage.
        /// </summary>
        internal static NativeReferenceSeq<Generated.DDS_DataWriterSeq,
            AnyDataWriter> CreateSequence() =>
            new NativeReferenceSeq<Generated.DDS_DataWriterSeq, AnyDataWriter>(
                NativeStorage);

        /// <summary>
        /// Marks the entity disposed every time. The native writer is deleted only when managed
        /// resources are being freed and the handle is still valid. The handle is then marked
        /// invalid, so a second Dispose call deletes nothing.
        /// </summary>
        internal override void Dispose(bool freeManagedResources)
        {
            Disposed = true;
            if (freeManagedResources && !Handle.IsInvalid)
            {
                DeleteNative(Handle.Ptr);
                Handle.SetHandleAsInvalid();
            }
        }

        /// <summary>
        /// Deletion goes through the owning publisher's handle, wrapped by the base class's
        /// DestroyEntity.
        /// </summary>
        private void DeleteNative(IntPtr writer) =>
            DestroyEntity(
                writer,
                ptr => Generated.DDS_Publisher.delete_datawriter(publisher.Handle, ptr));

        /// <summary>
        /// Non-throwing delete that reports success as a bool. It serves as the handle's release
        /// callback and as constructor cleanup when setup fails.
        /// </summary>
        private bool TryDeleteNative(IntPtr writer) =>
            ReturnCode.IsOk(
                TryDestroyEntity(
                    writer,
                    ptr => Generated.DDS_Publisher.delete_datawriter(publisher.Handle, ptr)));
    }
}
