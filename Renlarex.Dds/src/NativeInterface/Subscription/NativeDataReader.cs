/*
 * Wraps a native DDS DataReader for the managed API. It covers creation, QoS, status queries,
 * loaned reads and takes, instance lookup, matched-publication queries, acknowledgments and
 * teardown. Nearly every member follows one pattern: convert managed arguments into native
 * structs, call the native function on Handle, release the native structs in a finally block, and
 * pass the return code to ReturnCode.CheckResult. Samples come back as a NativeLoanedSamples loan
 * filled by ReadOrTake and go back through ReturnLoan. Deletion runs through the owning
 * NativeSubscriber's handle, either from Dispose or from the handle's own delete callback,
 * TryDeleteNative.
 */
using System;
using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using System.Collections.Generic;
using Renlarex.Utility;

namespace Renlarex.Dds.NativeInterface.Subscription
{
    /// <summary>
    /// Implements IListenerHolder. Native listener callbacks for every instance go to the one
    /// static listenerForwarder, which SetListener installs.
    /// </summary>
    internal unsafe sealed class NativeDataReader : NativeEntity, IListenerHolder
    {
        /// <summary>
        /// Shared by all readers: SetListener installs its readerListener on each native reader, so
        /// callbacks from any reader reach this single object.
        /// </summary>
        private static readonly DataReaderListenerForwarder listenerForwarder =
            new DataReaderListenerForwarder();

        /// <summary>
        /// Holds the native reader pointer together with TryDeleteNative as its delete callback.
        /// </summary>
        public DDS_DataReader Handle { get; }
        /// <summary>
        /// Passes Handle through ReturnCode.CheckNotClosed before taking its pointer, so base-class
        /// code that uses EntityHandle goes through that check on every access.
        /// </summary>
        internal override IntPtr EntityHandle
        {
            get
            {
                return ReturnCode.CheckNotClosed(Handle, $"DataReader").Ptr;
            }
        }

        /// <summary>
        /// Converts a managed key holder into a native sample pointer for LookupInstance and
        /// GetKeyValue. Each GetHandle there is paired with a ReleaseHandle after the native call.
        /// </summary>
        private readonly INativeSampleHandleProvider nativeSampleHandleProvider;
        /// <summary>
        /// Its Handle is the parent passed to every delete of this reader, in both DeleteNative and
        /// TryDeleteNative.
        /// </summary>
        private NativeSubscriber Subscriber { get; }
        /// <summary>
        /// Handed to every NativeLoanedSamples this reader creates, in both CreateEmpty and
        /// ReadOrTake.
        /// </summary>
        public ManagedSampleProvider ManagedSampleProvider { get; }

        /// <summary>
        /// Creates the native reader inside the subscriber and wraps it. needsEnable receives the
        /// flag that the native create call writes back, and it is set before the create result is
        /// checked, so the out value is assigned even when creation fails.
        /// </summary>
        public NativeDataReader(NativeSubscriber subscriber,
                                IntPtr topicDescription,
                                [MaybeNull] DataReaderQos qos,
                                INativeSampleHandleProvider nativeSampleHandleProvider,
                                ManagedSampleProvider managedSampleProvider,
                                out bool needsEnable,
                                object managedReader)
        {
            needsEnable = false;

            this.nativeSampleHandleProvider = nativeSampleHandleProvider;
            this.ManagedSampleProvider = managedSampleProvider;
            Subscriber = subscriber;

            // A null qos falls back to the subscriber's current default, so nativeQos is filled on
            // both paths before the create call.
            DDS_DataReaderQos nativeQos = default;
            if (qos == null) {
                // qos could be null if the subscriber's native creational
                // QoS has been changed using
                // Subscriber.SetDefaultDataReaderQos(DataReaderQos)
                subscriber.DefaultDataReaderQos.ToNative(ref nativeQos);
            } else {
                qos.ToNative(ref nativeQos);
            }

            // Starts False and is written by the native create call through the ref argument; it
            // is read into needsEnable right after.
            DDS_Boolean enableObjDisabled = DDS_Boolean.False;

            // No listener and a zero status mask are passed at creation; SetListener installs the
            // forwarder later.
            IntPtr nativeReader = DDS_SubscriberExt.create_datareader_disabledI(
                    subscriber.Handle,
                    ref enableObjDisabled,
                    (DDS_TopicDescription)topicDescription,
                    nativeQos,
                    IntPtr.Zero,
                    0u);

            needsEnable = enableObjDisabled.FromNative();

            // Finalized before the create result is checked, so the native QoS storage is released
            // even when creation failed.
            DDS_DataReaderQos.finalize(ref nativeQos);

            ReturnCode.CheckResult(nativeReader);

            // If registering the managed entity or wrapping the handle throws, the new native
            // reader is deleted through the subscriber and the exception is rethrown, so no native
            // reader is left without a wrapper.
            try {
                // allocate the managed entity and gc handle
                SetManagedEntity(nativeReader, managedReader);

                // TryDeleteNative is the handle's delete callback, so the handle deletes through
                // the same subscriber that created the reader.
                Handle = new DDS_DataReader(nativeReader, TryDeleteNative);
                ReturnCode.CheckResult(Handle);
                // Suppresses the handle object's finalizer, which leaves native deletion to
                // Dispose.
                GC.SuppressFinalize(Handle);

            } catch (Exception) {
                TryDeleteNative(nativeReader);
                throw;
            }
        }

        // This constructor is for DataWriter in which a reader already exists,
        // and we want to create the wrapper only, so there is no need
        // to create/initialize the native DataReader instance again.
        public NativeDataReader(NativeSubscriber subscriber,
                                IntPtr nativeReader,
                                INativeSampleHandleProvider nativeSampleHandleProvider,
                                ManagedSampleProvider managedSampleProvider,
                                object managedReader)
        {
            // Only sets fields and wraps nativeReader. No QoS is converted and no native create
            // call is made.
            this.Subscriber = subscriber;
            this.nativeSampleHandleProvider = nativeSampleHandleProvider;
            this.ManagedSampleProvider = managedSampleProvider;

            // allocate the managed entity and gc handle
            SetManagedEntity(nativeReader, managedReader);

            Handle = new DDS_DataReader(nativeReader, TryDeleteNative); ;
            ReturnCode.CheckResult(Handle);
            GC.SuppressFinalize(Handle);
        }

        //---------------------------------------------------------------------
        // Public Methods
        //---------------------------------------------------------------------

        public DataReaderQos Qos
        {
            get
            {
                DDS_DataReaderQos nativeQos;
                // The native struct is initialized before get_qos and finalized in the finally
                // block once the managed DataReaderQos has been built from it, whether or not
                // get_qos succeeded.
                DDS_DataReaderQos.initialize(out nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_qos(Handle, ref nativeQos));
                    DataReaderQos qos = new DataReaderQos(ref nativeQos);
                    return qos;
                }
                finally
                {
                    DDS_DataReaderQos.finalize(ref nativeQos);
                }
            }
            set
            {
                // finalize runs before CheckResult, so the converted native QoS is released even
                // when set_qos rejects it.
                DDS_DataReaderQos nativeQos = new DDS_DataReaderQos();
                value.ToNative(ref nativeQos);
                DDS_ReturnCode_t result =
                    DDS_DataReader.set_qos(Handle, nativeQos);
                DDS_DataReaderQos.finalize(ref nativeQos);
                ReturnCode.CheckResult(result);
            }
        }

        /// <summary>
        /// Each status getter follows the same steps: initialize the native status, fetch it, build
        /// the managed status from it, then finalize in finally. In all eight getters the return
        /// code of finalize is also passed to CheckResult.
        /// </summary>
        public SubscriptionMatchedStatus SubscriptionMatchedStatus
        {
            get
            {
                DDS_SubscriptionMatchedStatus nativeStatus;
                DDS_SubscriptionMatchedStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_subscription_matched_status(Handle, ref nativeStatus));
                    return new SubscriptionMatchedStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_SubscriptionMatchedStatus.finalize(ref nativeStatus));
                }
            }
        }

        public LivelinessChangedStatus LivelinessChangedStatus
        {
            get
            {
                DDS_LivelinessChangedStatus nativeStatus;
                DDS_LivelinessChangedStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_liveliness_changed_status(Handle, ref nativeStatus));
                    return new LivelinessChangedStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_LivelinessChangedStatus.finalize(ref nativeStatus));
                }
            }
        }

        public RequestedDeadlineMissedStatus RequestedDeadlineMissedStatus
        {
            get
            {
                DDS_RequestedDeadlineMissedStatus nativeStatus;
                DDS_RequestedDeadlineMissedStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_requested_deadline_missed_status(Handle, ref nativeStatus));
                    return new RequestedDeadlineMissedStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_RequestedDeadlineMissedStatus.finalize(ref nativeStatus));
                }
            }
        }

        public RequestedIncompatibleQosStatus RequestedIncompatibleQosStatus
        {
            get
            {
                DDS_RequestedIncompatibleQosStatus nativeStatus;
                DDS_RequestedIncompatibleQosStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_requested_incompatible_qos_status(Handle, ref nativeStatus));
                    return new RequestedIncompatibleQosStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_RequestedIncompatibleQosStatus.finalize(ref nativeStatus));
                }
            }
        }

        public SampleLostStatus SampleLostStatus
        {
            get
            {
                DDS_SampleLostStatus nativeStatus;
                DDS_SampleLostStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_sample_lost_status(Handle, ref nativeStatus));
                    return new SampleLostStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_SampleLostStatus.finalize(ref nativeStatus));
                }
            }
        }

        public SampleRejectedStatus SampleRejectedStatus
        {
            get
            {
                DDS_SampleRejectedStatus nativeStatus;
                DDS_SampleRejectedStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_sample_rejected_status(Handle, ref nativeStatus));
                    return new SampleRejectedStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_SampleRejectedStatus.finalize(ref nativeStatus));
                }
            }
        }

        public DataReaderCacheStatus DataReaderCacheStatus
        {
            get
            {
                DDS_DataReaderCacheStatus nativeStatus;
                DDS_DataReaderCacheStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_datareader_cache_status(Handle, ref nativeStatus));
                    return new DataReaderCacheStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_DataReaderCacheStatus.finalize(ref nativeStatus));
                }
            }
        }

        /// <summary>
        /// Reports protocol counters for the reader as a whole.
        /// GetMatchedPublicationDataReaderProtocolStatus fetches the same kind of data for a single
        /// matched publication.
        /// </summary>
        public DataReaderProtocolStatus DataReaderProtocolStatus
        {
            get
            {
                DDS_DataReaderProtocolStatus nativeStatus;
                DDS_DataReaderProtocolStatus.initialize(out nativeStatus);
                try
                {
                    ReturnCode.CheckResult(DDS_DataReader.get_datareader_protocol_status(Handle, ref nativeStatus));
                    return new DataReaderProtocolStatus(ref nativeStatus);
                }
                finally
                {
                    ReturnCode.CheckResult(DDS_DataReaderProtocolStatus.finalize(ref nativeStatus));
                }
            }
        }

        /// <summary>
        /// Returns a loan holder that no native call has filled.
        /// </summary>
        public NativeLoanedSamples<T> CreateEmpty<T>()
        {
            return new NativeLoanedSamples<T>(ManagedSampleProvider);
        }

        /// <summary>
        /// Picks one of four native read or take calls and fills the loan holder through out
        /// parameters. isNextInstance is tested first, so it wins even with a nil handle; otherwise
        /// a non-nil instanceHandle selects the per-instance call; otherwise the whole reader is
        /// read. In every case a non-null condition replaces the three state masks, which are then
        /// not passed. take chooses take over read. Example: isNextInstance false, a non-nil handle
        /// and a null condition call read_or_take_instance_untypedI with the masks.
        /// </summary>
        public NativeLoanedSamples<T> ReadOrTake<T>(int sampleStateMask, int viewStateMask, int instanceStateMax,
            int maxSamples, in InstanceHandle instanceHandle, bool isNextInstance, NativeReadCondition condition, bool take)
        {
            // dataBuffer, count and infoSeq are written by whichever native call runs. The caller
            // must later hand this object to ReturnLoan.
            var samples = new NativeLoanedSamples<T>(ManagedSampleProvider);
            if (isNextInstance)
            {
                // Converted even when the handle is nil, because this branch is taken without an
                // IsNil check.
                instanceHandle.ToNative(out DDS_InstanceHandle_t h);
                if (condition != null) {
                    ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_next_instance_w_condition_untypedI(
                        Handle,
                        out _,
                        out samples.dataBuffer,
                        out samples.count,
                        ref samples.infoSeq,
                        0,
                        0,
                        DDS_Boolean.True,
                        IntPtr.Zero,
                        0,
                        maxSamples,
                        h,
                        condition.Handle,
                        take.ToNative()));
                } else {
                    ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_next_instance_untypedI(
                        Handle,
                        out _,
                        out samples.dataBuffer,
                        out samples.count,
                        ref samples.infoSeq,
                        0,
                        0,
                        DDS_Boolean.True,
                        IntPtr.Zero,
                        0,
                        maxSamples,
                        h,
                        sampleStateMask,
                        viewStateMask,
                        instanceStateMax,
                        take.ToNative()));
                }
            }
            else if (!instanceHandle.IsNil())
            {
                instanceHandle.ToNative(out DDS_InstanceHandle_t h);
                if (condition != null)
                {
                    ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_instance_w_condition_untypedI(
                    Handle,
                    out _,
                    out samples.dataBuffer,
                    out samples.count,
                    ref samples.infoSeq,
                    0,
                    0,
                    DDS_Boolean.True,
                    IntPtr.Zero,
                    0,
                    maxSamples,
                    h,
                    condition.Handle,
                    take.ToNative()));
                }
                else
                {
                    // This variant takes one extra argument, IntPtr.Zero, ahead of the three
                    // masks.
                    ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_instance_untypedI(
                        Handle,
                        out _,
                        out samples.dataBuffer,
                        out samples.count,
                        ref samples.infoSeq,
                        0,
                        0,
                        DDS_Boolean.True,
                        IntPtr.Zero,
                        0,
                        maxSamples,
                        h,
                        IntPtr.Zero,
                        sampleStateMask,
                        viewStateMask,
                        instanceStateMax,
                        take.ToNative()));
                }
            }
            else if (condition != null) {
                ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_w_condition_untypedI(
                    Handle,
                    out _,
                    out samples.dataBuffer,
                    out samples.count,
                    ref samples.infoSeq,
                    0,
                    0,
                    DDS_Boolean.True,
                    IntPtr.Zero,
                    0,
                    maxSamples,
                    condition.Handle,
                    take.ToNative()));
            } else {
                ReturnCode.CheckResult(DDS_DataReaderExt.read_or_take_untypedI(
                    Handle,
                    out _,
                    out samples.dataBuffer,
                    out samples.count,
                    ref samples.infoSeq,
                    0,
                    0,
                    DDS_Boolean.True,
                    IntPtr.Zero,
                    0,
                    maxSamples,
                    sampleStateMask,
                    viewStateMask,
                    instanceStateMax,
                    take.ToNative()));
            }

            // Returned even when the native call produced no samples; ReturnLoan skips holders
            // whose count is zero.
            return samples;
        }

        /// <summary>
        /// The key holder is converted to a native sample, looked up, and the sample handle is
        /// released before the result is wrapped. No check is made on the returned handle, so an
        /// unknown key gives whatever handle the native lookup returns.
        /// </summary>
        public InstanceHandle LookupInstance(object keyHolder)
        {
            var sampleHandle = nativeSampleHandleProvider.GetHandle(keyHolder);

            DDS_InstanceHandle_t result = DDS_DataReader.lookup_instance_untypedI(Handle, sampleHandle.samplePtr);
            nativeSampleHandleProvider.ReleaseHandle(sampleHandle);
            return new InstanceHandle(ref result);
        }

        // 'keyHolder' is a mutable sample for this type.  It may be modified
        // (inside the corresponding namespace).
        public void GetKeyValue(object keyHolder, InstanceHandle instanceHandle)
        {
            // ReleaseHandle runs before CheckResult, so the sample handle goes back to the
            // provider even when get_key_value fails.
            instanceHandle.ToNative(out DDS_InstanceHandle_t nativeInstanceHandle);
            var nativeSampleHandle = nativeSampleHandleProvider.GetHandle(keyHolder);
            DDS_ReturnCode_t result =
                DDS_DataReader.get_key_value_untypedI(Handle,
                                                      nativeSampleHandle.samplePtr,
                                                      nativeInstanceHandle);
            nativeSampleHandleProvider.ReleaseHandle(nativeSampleHandle);
            ReturnCode.CheckResult(result);
        }

        /// <summary>
        /// Installs the shared forwarder's readerListener on the native reader. mask selects which
        /// statuses reach it and is cast to the native uint form.
        /// </summary>
        public void SetListener(StatusMask mask)
        {
            ReturnCode.CheckResult(DDS_DataReader.set_listenerI(Handle,
                                                                listenerForwarder.readerListener,
                                                                (uint)mask,
                                                                RENLAREXBool.False));
        }

        /// <summary>
        /// A holder with count zero holds no loan, so nothing is returned. After a successful
        /// return, count is reset to zero, so a second call with the same holder exits at once.
        /// Example: with count 5, the buffer and infoSeq are returned and count becomes 0; a repeat
        /// call stops at the first check.
        /// </summary>
        public void ReturnLoan<T>(NativeLoanedSamples<T> samples)
        {
            if (samples.count == 0)
            {
                return;
            }

            ReturnCode.CheckResult(DDS_DataReader.return_loan_untypedI(
                Handle,
                samples.dataBuffer,
                ref samples.infoSeq
            ));

            // Only reached once CheckResult accepts the return code, so a failed return leaves
            // count as it was.
            samples.count = 0;
        }

        /// <summary>
        /// The sequence wrapper is native storage owned by the using block. Its entries are
        /// converted with InstanceHandle.FromNativeDelegate inside the block, before the wrapper is
        /// disposed.
        /// </summary>
        public IEnumerable<InstanceHandle> GetMatchedPublications()
        {
            using (var seqWrapper = NativeSeqWrapper<DDS_InstanceHandleSeq, DDS_InstanceHandle_t>.CreateEmpty())
            {
                ReturnCode.CheckResult(DDS_DataReader.get_matched_publications(Handle, ref seqWrapper.Native));
                return seqWrapper.FromNative(Dds.Core.InstanceHandle.FromNativeDelegate);
            }
        }

        /// <summary>
        /// A BAD_PARAMETER result from the native call becomes null, meaning the handle was
        /// rejected; any other failure goes to CheckResult. The finally block finalizes nativeData
        /// on every path, including the early null return.
        /// </summary>
        public PublicationBuiltinTopicData TryGetMatchedPublicationData(in InstanceHandle publicationHandle)
        {
            publicationHandle.ToNative(out DDS_InstanceHandle_t nativePublicationHandle);
            DDS_PublicationBuiltinTopicData nativeData;
            DDS_PublicationBuiltinTopicData.initialize(out nativeData);
            try {
                DDS_ReturnCode_t result = DDS_DataReader.get_matched_publication_data(Handle,
                                                                                     ref nativeData,
                                                                                     nativePublicationHandle);
                if (result == DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER) {
                    return null;
                }

                ReturnCode.CheckResult(result);
                return new PublicationBuiltinTopicData(ref nativeData);
            } finally {
                DDS_PublicationBuiltinTopicData.finalize(ref nativeData);
            }
        }

        /// <summary>
        /// Turns the null from the Try variant back into a BAD_PARAMETER result passed to
        /// CheckResult, so callers see the same result as a failing native call.
        /// </summary>
        public PublicationBuiltinTopicData GetMatchedPublicationData(in InstanceHandle publicationHandle)
        {
            PublicationBuiltinTopicData result = TryGetMatchedPublicationData(publicationHandle);
            if (result == null) {
                ReturnCode.CheckResult(DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }
            return result;
        }

        /// <summary>
        /// Same shape as TryGetMatchedPublicationData, but fetches participant data for the
        /// publication; BAD_PARAMETER again maps to null.
        /// </summary>
        public ParticipantBuiltinTopicData TryGetMatchedPublicationParticipantData(in InstanceHandle publicationHandle)
        {
            publicationHandle.ToNative(out DDS_InstanceHandle_t nativePublicationHandle);
            DDS_ParticipantBuiltinTopicData nativeData;
            DDS_ParticipantBuiltinTopicData.initialize(out nativeData);
            try {
                DDS_ReturnCode_t result = DDS_DataReader.get_matched_publication_participant_data(
                                Handle,
                                ref nativeData,
                                nativePublicationHandle);
                if (result == DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER) {
                    return null;
                }

                ReturnCode.CheckResult(result);
                return new ParticipantBuiltinTopicData(ref nativeData);
            } finally {
                DDS_ParticipantBuiltinTopicData.finalize(ref nativeData);
            }
        }

        /// <summary>
        /// Maps the null from the Try variant to BAD_PARAMETER through CheckResult, as
        /// GetMatchedPublicationData does.
        /// </summary>
        public ParticipantBuiltinTopicData GetMatchedPublicationParticipantData(in InstanceHandle publicationHandle)
        {
            ParticipantBuiltinTopicData result =
                TryGetMatchedPublicationParticipantData(publicationHandle);
            if (result == null) {
                ReturnCode.CheckResult(DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }
            return result;
        }

        /// <summary>
        /// Unlike the Try methods, this treats BAD_PARAMETER like any other failure and passes
        /// every return code to CheckResult. The native status is finalized in finally on all
        /// paths.
        /// </summary>
        public DataReaderProtocolStatus GetMatchedPublicationDataReaderProtocolStatus(
                                            in InstanceHandle publicationHandle)
        {

            DDS_DataReaderProtocolStatus nativeStatus;
            DDS_DataReaderProtocolStatus.initialize(out nativeStatus);
            try
            {
                publicationHandle.ToNative(out DDS_InstanceHandle_t nativePublicationHandle);
                ReturnCode.CheckResult(
                        DDS_DataReader.get_matched_publication_datareader_protocol_status(Handle,
                                                                                          ref nativeStatus,
                                                                                          nativePublicationHandle));
                return new DataReaderProtocolStatus(ref nativeStatus);
            }
            finally
            {
                DDS_DataReaderProtocolStatus.finalize(ref nativeStatus);
            }
        }

        /// <summary>
        /// nativeIsAlive starts False and is overwritten by the native call. It is only read after
        /// CheckResult accepts the return code.
        /// </summary>
        public bool IsMatchedPublicationAlive(in InstanceHandle publicationHandle)
        {
            DDS_Boolean nativeIsAlive = DDS_Boolean.False;
            publicationHandle.ToNative(out DDS_InstanceHandle_t nativePublicationHandle);
            ReturnCode.CheckResult(DDS_DataReader.is_matched_publication_alive(
                Handle,
                ref nativeIsAlive,
                nativePublicationHandle));
            return nativeIsAlive.FromNative();
        }

        /// <summary>
        /// The managed Duration is copied into a zero-initialized native duration. The native
        /// call's return code goes to CheckResult.
        /// </summary>
        public void WaitForHistoricalData(in Duration duration)
        {
            DDS_Duration_t nativeDuration = new DDS_Duration_t();
            duration.ToNative(ref nativeDuration);
            ReturnCode.CheckResult(DDS_DataReader.wait_for_historical_data(Handle, nativeDuration));
        }

        /// <summary>
        /// Disposes the managed ReadCondition behind each native read condition attached to the
        /// reader. Each element is checked twice: once for the sequence reference and once for the
        /// pointer read through it. A native condition with no managed wrapper yields null and is
        /// skipped. The sequence is finalized in finally, even when a check fails partway through
        /// the loop.
        /// </summary>
        internal void DeleteReadConditions()
        {
            DDS_ReadConditionSeq conditionSeq;
            DDS_ReadConditionSeq.initialize(out conditionSeq);
            try
            {
                ReturnCode.CheckResult(DDS_DataReader.get_all_read_conditions(
                    this.Handle,
                    ref conditionSeq));
                for (int i = 0; i < conditionSeq.Length; ++i)
                {
                    var condition = ReturnCode.CheckResult(ReturnCode.CheckResult(conditionSeq.GetReference(i)).Dereference<IntPtr>());
                    var managed = NativeCondition.GetManagedCondition<ReadCondition>(condition);
                    managed?.Dispose();
                }
            }
            finally
            {
                DDS_ReadConditionSeq.finalize(ref conditionSeq);
            }
        }

        public static NativeReferenceSeq<DDS_DataReaderSeq, AnyDataReader> CreateSequence()
        {
            return new NativeReferenceSeq<DDS_DataReaderSeq, AnyDataReader>(
                NativeStorage);
        }

        /// <summary>
        /// Teardown only happens on the managed path and only for a valid handle. Contained
        /// entities are deleted first, so nothing is attached when the reader itself is deleted
        /// through its subscriber. The handle is then marked invalid, so a repeat Dispose skips
        /// this block. Disposed is set on every path.
        /// </summary>
        internal override void Dispose(bool freeManagedResources)
        {
            if (freeManagedResources && !Handle.IsInvalid)
            {
                ReturnCode.CheckResult(DDS_DataReader.delete_contained_entities(Handle));
                DeleteNative(Handle.Ptr);
                Handle.SetHandleAsInvalid();
            }

            Disposed = true;
        }

        /// <summary>
        /// Deletes through Subscriber.Handle by way of DestroyEntity; used by Dispose.
        /// </summary>
        private void DeleteNative(IntPtr reader)
        {
            DestroyEntity(
                    reader,
                    (ptr) => DDS_Subscriber.delete_datareader(Subscriber.Handle, ptr));
        }

        /// <summary>
        /// Reports whether the delete's return code is OK instead of passing it to CheckResult. It
        /// serves as the handle's delete callback and as cleanup in the first constructor.
        /// </summary>
        private bool TryDeleteNative(IntPtr reader)
        {
            return TryDestroyEntity(
                    reader,
                    (ptr) => DDS_Subscriber.delete_datareader(Subscriber.Handle, ptr))
                    .IsOk();
        }

        /// <summary>
        /// get_topicdescription yields a topic description, and DDS_TopicExt.narrow converts it to
        /// a topic. Both results go through CheckResult before the pointer is returned.
        /// </summary>
        public IntPtr GetNativeTopic()
        {
            var topicDescNative =
                ReturnCode.CheckResult(DDS_DataReader.get_topicdescription(Handle));

            var result = DDS_TopicExt.narrow(topicDescNative);
            return ReturnCode.CheckResult(result);
        }

        public void AcknowledgeAll()
        {
            ReturnCode.CheckResult(DDS_DataReader.acknowledge_all(Handle));
        }

        /// <summary>
        /// The response data is converted into an initialized native struct, which is finalized in
        /// finally whether or not the acknowledgment succeeds.
        /// </summary>
        public void AcknowledgeAll(AckResponseData responseData)
        {
            DDS_AckResponseData_t nativeResponseData;
            DDS_AckResponseData_t.initialize(out nativeResponseData);
            try
            {
                responseData.ToNative(ref nativeResponseData);
                ReturnCode.CheckResult(DDS_DataReader.acknowledge_all_w_response(Handle, nativeResponseData));
            }
            finally
            {
                DDS_AckResponseData_t.finalize(ref nativeResponseData);
            }
        }

        /// <summary>
        /// Acknowledges with the native sample info that the SampleInfo wraps, referenced directly
        /// rather than copied into a new struct.
        /// </summary>
        public void AcknowledgeSample(SampleInfo sampleInfo)
        {
            ReturnCode.CheckResult(DDS_DataReader.acknowledge_sample(
                Handle, sampleInfo.native.Reference));
        }

        public void AcknowledgeSample(SampleInfo sampleInfo, AckResponseData responseData)
        {
            DDS_AckResponseData_t nativeResponseData;
            DDS_AckResponseData_t.initialize(out nativeResponseData);
            try
            {
                responseData.ToNative(ref nativeResponseData);
                ReturnCode.CheckResult(DDS_DataReader.acknowledge_sample_w_response(
                    Handle, sampleInfo.native.Reference, nativeResponseData));
            }
            finally
            {
                DDS_AckResponseData_t.finalize(ref nativeResponseData);
            }
        }

        /// <summary>
        /// Builds a fresh native sample info that carries only the original publication virtual
        /// GUID and sequence number from sampleIdentity. All other fields keep their default
        /// values.
        /// </summary>
        public void AcknowledgeSample(SampleIdentity sampleIdentity)
        {
            DDS_SampleInfo dds_sinfo = new DDS_SampleInfo();
            sampleIdentity.WriterGuid.ToNative(out dds_sinfo.original_publication_virtual_guid);
            GlobalHelpers.ToNative(out dds_sinfo.original_publication_virtual_sequence_number, sampleIdentity.SequenceNumber);
            ReturnCode.CheckResult(DDS_DataReader.acknowledge_sample(Handle, dds_sinfo));
        }

        /// <summary>
        /// Builds the same sample info as the overload above before the try block, so only the
        /// response struct needs finalizing.
        /// </summary>
        public void AcknowledgeSample(SampleIdentity sampleIdentity, AckResponseData responseData)
        {
            DDS_AckResponseData_t nativeResponseData;
            DDS_AckResponseData_t.initialize(out nativeResponseData);
            DDS_SampleInfo dds_sinfo = new DDS_SampleInfo();
            sampleIdentity.WriterGuid.ToNative(out dds_sinfo.original_publication_virtual_guid);
            GlobalHelpers.ToNative(out dds_sinfo.original_publication_virtual_sequence_number, sampleIdentity.SequenceNumber);
            try
            {
                responseData.ToNative(ref nativeResponseData);
                ReturnCode.CheckResult(DDS_DataReader.acknowledge_sample_w_response(
                    Handle, dds_sinfo, nativeResponseData));
            }
            finally
            {
                DDS_AckResponseData_t.finalize(ref nativeResponseData);
            }
        }

        /// <summary>
        /// name is passed unchanged to the native create call, and its return code goes to
        /// CheckResult.
        /// </summary>
        public void CreateCorrelationIndex(CString name)
        {
            ReturnCode.CheckResult(DDS_DataReader.create_correlation_index(
                Handle,
                name));
        }
    }
}
