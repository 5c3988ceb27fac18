/*
 * Wraps one native DDS domain participant for the managed layer. Construction turns QoS into a
 * native struct, creates the participant enabled or disabled, and links it to the managed object
 * through a handle whose release callback deletes the native entity. The getters and setters
 * convert between managed and native QoS, sequences and handles; every native struct they fill is
 * initialized, used and then finalized in a finally block, and return codes go through
 * ReturnCode.CheckResult. All instances share one static listener forwarder, which SetListener
 * installs. Dispose deletes contained entities, then the participant, then invalidates the handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Domain
{

    /// <summary>
    /// Holds the native participant handle and delegates each operation to the generated
    /// DDS_DomainParticipant bindings, converting arguments to native form first.
    /// </summary>
    internal sealed class NativeDomainParticipant : NativeEntity, IListenerHolder
    {
        /// <summary>
        /// Template for RegisterDynamicDataType: both serialization sizes start at 0xFFFFFFFF and
        /// every flag starts false, and the caller's serialization settings are then written over
        /// the serialization part of it.
        /// </summary>
        private readonly DDS_DynamicDataTypeProperty_t defaultDynamicDataTypeProperty =
            new DDS_DynamicDataTypeProperty_t
            {
                data = NativeDynamicData.defaultProperty,
                serialization = new DDS_DynamicDataTypeSerializationProperty_t
                {
                    use_42e_compatible_alignment = DDS_Boolean.False,
                    max_size_serialized = 0xFFFFFFFF,
                    min_size_serialized = 0xFFFFFFFF,
                    trim_to_size = DDS_Boolean.False,
                    skip_deserialization = DDS_Boolean.False
                }
            };

        /// <summary>
        /// Static, so every participant installs the same forwarder's participantListener struct in
        /// SetListener rather than allocating its own.
        /// </summary>
        private static readonly DomainParticipantListenerForwarder
                               listenerForwarder =
                                   new DomainParticipantListenerForwarder();

        /// <summary>
        /// Creates the participant from the factory's current default QoS instead of a
        /// caller-supplied one.
        /// </summary>
        internal NativeDomainParticipant(
                int domainId,
                object managedParticipant,
                bool enable)
        {
            // The native QoS filled here belongs to CreateNative from now on, which finalizes it
            // whether or not creation succeeds.
            DomainParticipantFactory.Instance.Native.
                GetDefaultParticipantQos(out DDS_DomainParticipantQos nativeQos);
            Handle = CreateNative(domainId, ref nativeQos, managedParticipant, enable);
            // Stops the handle object's own finalizer from running, so deleting the native
            // participant is left to Dispose or the handle's release callback.
            GC.SuppressFinalize(Handle);
        }

        internal NativeDomainParticipant(
                int domainId,
                DomainParticipantQos qos,
                object managedParticipant,
                bool enable)
        {
            // Converts the caller's QoS into a native struct whose ownership passes to
            // CreateNative, which finalizes it after use.
            qos.ToNative(out DDS_DomainParticipantQos nativeQos);
            Handle = CreateNative(domainId, ref nativeQos, managedParticipant, enable);
            GC.SuppressFinalize(Handle);
        }

        internal DDS_DomainParticipant Handle { get; }

        internal int DomainId
        {
            get
            {
                return DDS_DomainParticipant.get_domain_id(Handle);
            }
        }

        internal DDS_Time_t CurrentTime
        {
            get
            {
                // Starts from zero seconds and zero nanoseconds, and the native call fills the
                // struct in place.
                DDS_Time_t currentTime = new DDS_Time_t
                {
                    sec = 0,
                    nanosec = 0
                };
                DDS_DomainParticipant.get_current_time(Handle, ref currentTime);
                return currentTime;
            }
        }

        internal IEnumerable<InstanceHandle> DiscoveredParticipants
        {
            get
            {
                // An empty native sequence is filled by the native call, then converted to managed
                // handles with FromNative while the wrapper is still alive, before the using block
                // disposes the native storage.
                using (NativeSeqWrapper
                           <DDS_InstanceHandleSeq,
                           DDS_InstanceHandle_t> wrapper = NativeSeqWrapper
                           <DDS_InstanceHandleSeq,
                           DDS_InstanceHandle_t>.CreateEmpty())
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                        get_discovered_participants(Handle, ref wrapper.Native));
                    return wrapper.FromNative(
                        Dds.Core.InstanceHandle.FromNativeDelegate);
                }
            }
        }

        /// <summary>
        /// Same pattern as DiscoveredParticipants, but the native call lists discovered topics.
        /// </summary>
        internal IEnumerable<InstanceHandle> DiscoveredTopics
        {
            get
            {
                using (NativeSeqWrapper
                        <DDS_InstanceHandleSeq,
                        DDS_InstanceHandle_t> wrapper = NativeSeqWrapper
                        <DDS_InstanceHandleSeq,
                        DDS_InstanceHandle_t>.CreateEmpty())
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                        get_discovered_topics(Handle, ref wrapper.Native));
                    return wrapper.FromNative(
                        Dds.Core.InstanceHandle.FromNativeDelegate);
                }
            }
        }

        internal PublisherQos DefaultPublisherQos
        {
            get
            {
                // The struct is initialized before the native get and finalized in the finally
                // block, so its native memory is released even when the result check fails; the
                // managed QoS is built from it before that happens.
                DDS_PublisherQos nativeQos = new DDS_PublisherQos();
                DDS_PublisherQos.initialize(out nativeQos);

                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_default_publisher_qos(Handle, ref nativeQos));
                    return new PublisherQos(ref nativeQos);
                }
                finally
                {
                    DDS_PublisherQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // ToNative produces a native struct owned by this setter, which finalizes it after
                // the native set whether or not the set succeeds.
                value.ToNative(out DDS_PublisherQos nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                            set_default_publisher_qos(Handle, in nativeQos));
                }
                finally
                {
                    DDS_PublisherQos.finalize(ref nativeQos);
                }
            }
        }

        internal SubscriberQos DefaultSubscriberQos
        {
            get
            {
                // Same initialize, get, convert and finalize sequence as DefaultPublisherQos.
                DDS_SubscriberQos nativeQos = new DDS_SubscriberQos();
                DDS_SubscriberQos.initialize(out nativeQos);

                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_default_subscriber_qos(Handle, ref nativeQos));
                    return new SubscriberQos(ref nativeQos);
                }
                finally
                {
                    DDS_SubscriberQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Same convert, set and finalize sequence as the publisher setter.
                value.ToNative(out DDS_SubscriberQos nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                            set_default_subscriber_qos(Handle, in nativeQos));
                }
                finally
                {
                    DDS_SubscriberQos.finalize(ref nativeQos);
                }
            }
        }

        internal DataReaderQos DefaultDataReaderQos
        {
            get
            {
                // Same initialize, get, convert and finalize sequence as the other default QoS
                // getters.
                DDS_DataReaderQos nativeQos = new DDS_DataReaderQos();
                DDS_DataReaderQos.initialize(out nativeQos);

                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_default_datareader_qos(Handle, ref nativeQos));
                    return new DataReaderQos(ref nativeQos);
                }
                finally
                {
                    DDS_DataReaderQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Unlike the publisher and subscriber setters, this one starts from a new struct
                // and fills it through the ref overload of ToNative; it is still finalized in the
                // finally block.
                DDS_DataReaderQos nativeQos = new DDS_DataReaderQos();
                value.ToNative(ref nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                                set_default_datareader_qos(Handle, in nativeQos));
                }
                finally
                {
                    DDS_DataReaderQos.finalize(ref nativeQos);
                }
            }
        }

        internal DataWriterQos DefaultDataWriterQos
        {
            get
            {
                // Same initialize, get, convert and finalize sequence as the other default QoS
                // getters.
                DDS_DataWriterQos nativeQos = new DDS_DataWriterQos();
                DDS_DataWriterQos.initialize(out nativeQos);

                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_default_datawriter_qos(Handle, ref nativeQos));
                    return new DataWriterQos(ref nativeQos);
                }
                finally
                {
                    DDS_DataWriterQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Uses the ref overload of ToNative on a new struct, like the data reader setter.
                DDS_DataWriterQos nativeQos = new DDS_DataWriterQos();
                value.ToNative(ref nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                                set_default_datawriter_qos(Handle, in nativeQos));
                }
                finally
                {
                    DDS_DataWriterQos.finalize(ref nativeQos);
                }
            }
        }

        internal TopicQos DefaultTopicQos
        {
            get
            {
                // Same initialize, get, convert and finalize sequence as the other default QoS
                // getters.
                DDS_TopicQos nativeQos = new DDS_TopicQos();
                DDS_TopicQos.initialize(out nativeQos);

                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_default_topic_qos(Handle, ref nativeQos));
                    return new TopicQos(ref nativeQos);
                }
                finally
                {
                    DDS_TopicQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Same convert, set and finalize sequence as the publisher setter.
                value.ToNative(out DDS_TopicQos nativeQos);
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                            set_default_topic_qos(Handle, in nativeQos));
                }
                finally
                {
                    DDS_TopicQos.finalize(ref nativeQos);
                }
            }
        }

        /// <summary>
        /// Converts the name to a native string for the duration of the call and hands back the raw
        /// pointer without a return-code check, so callers decide what a result means.
        /// </summary>
        internal IntPtr LookupTopicDescription(string name)
        {
            using (CString s = name)
            {
                return DDS_DomainParticipant.lookup_topicdescription(
                                                                Handle,
                                                                s);
            }

        }

        /// <summary>
        /// Same raw-pointer lookup as LookupTopicDescription, keyed by subscriber name.
        /// </summary>
        internal IntPtr LookupSubscriber(string name)
        {
            using (CString s = name)
            {
                return DDS_DomainParticipant.lookup_subscriber_by_name(Handle, s);
            }
        }

        /// <summary>
        /// Builds a dynamic-data type support from the type code and serialization settings,
        /// registers it with this participant under the given name, and returns the support object.
        /// </summary>
        internal object RegisterDynamicDataType(
                string name,
                NativeTypeCode type,
                Types.Dynamic.TypeSerializationProperty serializationProperty)
        {
            // Starts from the template field so that only the serialization part changes for this
            // call.
            DDS_DynamicDataTypeProperty_t nativeProperty =
                            this.defaultDynamicDataTypeProperty;
            serializationProperty.ToNative(ref nativeProperty.serialization);

            // The native constructor result is checked before wrapping, and the wrapper receives a
            // release callback that deletes the native type support.
            DDS_DynamicDataTypeSupport typeSupport =
                new DDS_DynamicDataTypeSupport(
                    ReturnCode.CheckResult(
                            DDS_DynamicDataTypeSupport.
                            @new(type.Handle, in nativeProperty)),
                            (ptr) => { DDS_DynamicDataTypeSupport.delete(ptr); return true; });
            // The name's native string only needs to live for the register call.
            using (CString s = name)
            {
                ReturnCode.CheckResult(DDS_DynamicDataTypeSupport.
                                    register_type(typeSupport, Handle, s));
            }
            return typeSupport;
        }

        /// <summary>
        /// Same raw-pointer lookup as LookupTopicDescription, keyed by publisher name.
        /// </summary>
        internal IntPtr LookupPublisher(string name)
        {
            using (CString s = name)
            {
                return DDS_DomainParticipant.lookup_publisher_by_name(Handle, s);
            }
        }

        /// <summary>
        /// Same raw-pointer lookup as LookupTopicDescription, keyed by data reader name.
        /// </summary>
        internal IntPtr LookupDataReader(string name)
        {
            using (CString s = name)
            {
                return DDS_DomainParticipant.lookup_datareader_by_name(Handle, s);
            }
        }

        /// <summary>
        /// Same raw-pointer lookup as LookupTopicDescription, keyed by data writer name.
        /// </summary>
        internal IntPtr LookupDataWriter(string name)
        {
            using (CString s = name)
            {
                return DDS_DomainParticipant.lookup_datawriter_by_name(Handle, s);
            }
        }

        /// <summary>
        /// True only when the native result equals RENLAREXBool.True; any other value gives false.
        /// </summary>
        internal bool IsTypeRegistered(string typeName)
        {
            using (CString s = typeName)
            {
                return DDS_DomainParticipant.is_type_registered(
                            Handle,
                            s) == RENLAREXBool.True;
            }
        }

        /// <summary>
        /// Builds a managed DynamicType from the type code the native participant holds for this
        /// type name.
        /// </summary>
        internal DynamicType GetDynamicType(string typeName)
        {
            using (CString s = typeName)
            {
                return DynamicType.FromNative(
                                DDS_DomainParticipant.get_typecode(
                                                      Handle,
                                                      s));
            }
        }

        /// <summary>
        /// Converts the remote participant's handle to native form and asks the native participant
        /// to resume endpoint discovery for it.
        /// </summary>
        internal void ResumeEndpointDiscovery(
            InstanceHandle remoteParticipantHandle)
        {
            remoteParticipantHandle.ToNative(out DDS_InstanceHandle_t handle);
            ReturnCode.CheckResult(
                DDS_DomainParticipant.resume_endpoint_discovery(Handle, in handle));
        }

        /// <summary>
        /// Reads and writes this participant's own QoS, as distinct from the default QoS it gives
        /// new child entities.
        /// </summary>
        internal DomainParticipantQos Qos
        {
            get
            {
                DDS_DomainParticipantQos nativeQos = new DDS_DomainParticipantQos();
                DDS_DomainParticipantQos.initialize(out nativeQos);

                // Same initialize, get, convert and finalize sequence as the default QoS getters.
                try
                {
                    ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_qos(Handle, ref nativeQos));
                    return new DomainParticipantQos(ref nativeQos);
                }
                finally
                {
                    DDS_DomainParticipantQos.finalize(ref nativeQos);
                }
            }

            set
            {
                // Here the native struct is finalized before the return code is checked rather
                // than in a finally block, so it is released on both outcomes as long as set_qos
                // itself returns.
                value.ToNative(out DDS_DomainParticipantQos nativeQos);
                DDS_ReturnCode_t retcode = DDS_DomainParticipant.set_qos(
                    Handle, in nativeQos);
                DDS_DomainParticipantQos.finalize(ref nativeQos);
                ReturnCode.CheckResult(retcode);
            }
        }

        /// <summary>
        /// Asserts liveliness through the native participant and checks the return code.
        /// </summary>
        internal void AssertLiveliness()
        {
            ReturnCode.CheckResult(
                DDS_DomainParticipant.assert_liveliness(Handle));
        }

        /// <summary>
        /// Converts the peer string to native form for the call and checks the return code.
        /// </summary>
        internal void AddPeer(string peer)
        {
            using (CString s = peer)
            {
                ReturnCode.CheckResult(DDS_DomainParticipant.add_peer(
                    Handle, s));
            }
        }

        /// <summary>
        /// Mirror of AddPeer, removing the given peer.
        /// </summary>
        internal void RemovePeer(string peer)
        {
             using (CString s = peer)
            {
                ReturnCode.CheckResult(DDS_DomainParticipant.remove_peer(
                    Handle, s));
            }
       }

        /// <summary>
        /// Converts the managed handle to native form and asks the native participant to ignore
        /// that participant.
        /// </summary>
        internal void IgnoreParticipant(in InstanceHandle handle)
        {
            handle.ToNative(out DDS_InstanceHandle_t nativeHandle);
            ReturnCode.CheckResult(DDS_DomainParticipant.ignore_participant(
                                        Handle, in nativeHandle));
        }

        /// <summary>
        /// Checks the return code of the native banish call, which takes no arguments beyond the
        /// participant.
        /// </summary>
        internal void BanishIgnoredParticipants()
        {
            ReturnCode.CheckResult(
                                    DDS_DomainParticipant.banish_ignored_participants(
                                        Handle));
        }

        /// <summary>
        /// Two-call pattern: the first call passes a null buffer so the native side only writes the
        /// required length into size, and the second call fills a buffer of that length. If the
        /// first call reports 0, the method returns null without allocating; if it reports 12, a
        /// 12-byte native string is allocated and filled.
        /// </summary>
        public string GetDiscoveredParticipantSubjectName(in InstanceHandle participantHandle)
        {
            int size = 0;
            // Ref wraps the local size so the native call can write through its pointer and the
            // size == 0 test below sees the new value.
            Ref<int> sizeRef = new Ref<int>(ref size);
            participantHandle.ToNative(out DDS_InstanceHandle_t handle);
            ReturnCode.CheckResult(
                DDS_DomainParticipant.
                    get_discovered_participant_subject_name(Handle,
                                                            IntPtr.Zero,
                                                            sizeRef.Pointer,
                                                            in handle));
            if (size == 0)
            {
                return null;
            }

            using (CString name = new CString(size))
            {
                // The same size pointer is passed again, carrying the length the first call
                // reported as the buffer's capacity.
                DDS_DomainParticipant.
                    get_discovered_participant_subject_name(Handle,
                                                            name,
                                                            sizeRef.Pointer,
                                                            in handle);
                return name.ToString();
            }
        }

        /// <summary>
        /// Returns handles of discovered participants whose subject name matches the filter, using
        /// the same fill-then-convert sequence pattern as DiscoveredParticipants.
        /// </summary>
        public IEnumerable<InstanceHandle> DiscoveredParticipantsFromSubjectName(
            string subjectName)
        {
            using (NativeSeqWrapper
                       <DDS_InstanceHandleSeq,
                       DDS_InstanceHandle_t> wrapper = NativeSeqWrapper
                       <DDS_InstanceHandleSeq,
                       DDS_InstanceHandle_t>.CreateEmpty())
            {
                CString cNameFilter = subjectName;
                ReturnCode.CheckResult(DDS_DomainParticipant.
                    get_discovered_participants_from_subject_name(Handle,
                                                                  ref wrapper.Native,
                                                                  cNameFilter));
                return wrapper.FromNative(
                    Dds.Core.InstanceHandle.FromNativeDelegate);
            }
        }

        /// <summary>
        /// Converts the handle and asks the native participant to ignore that publication.
        /// </summary>
        internal void IgnorePublication(in InstanceHandle handle)
        {
            handle.ToNative(out DDS_InstanceHandle_t nativeHandle);
            ReturnCode.CheckResult(DDS_DomainParticipant.ignore_publication(
                Handle, in nativeHandle));
        }

        /// <summary>
        /// Converts the handle and asks the native participant to ignore that subscription.
        /// </summary>
        internal void IgnoreSubscription(in InstanceHandle handle)
        {
            handle.ToNative(out DDS_InstanceHandle_t nativeHandle);
            ReturnCode.CheckResult(DDS_DomainParticipant.ignore_subscription(
                Handle, in nativeHandle));
        }

        /// <summary>
        /// Converts the handle and asks the native participant to ignore that topic.
        /// </summary>
        internal void IgnoreTopic(in InstanceHandle handle)
        {
            handle.ToNative(out DDS_InstanceHandle_t nativeHandle);
            ReturnCode.CheckResult(
                DDS_DomainParticipant.ignore_topic(Handle, in nativeHandle));
        }

        /// <summary>
        /// Unlike the QoS getters, the initialize call's own return code is checked before the
        /// status is read; finalize still runs in the finally block.
        /// </summary>
        internal DomainParticipantProtocolStatus GetDomainParticipantProtocolStatus()
        {
            ReturnCode.CheckResult(DDS_DomainParticipantProtocolStatus.initialize(out DDS_DomainParticipantProtocolStatus nativeStatus));

            try
            {
                ReturnCode.CheckResult(DDS_DomainParticipant.get_participant_protocol_status(Handle, ref nativeStatus));
                return new DomainParticipantProtocolStatus(ref nativeStatus);
            }
            finally
            {
                DDS_DomainParticipantProtocolStatus.finalize(ref nativeStatus);
            }
        }

        /// <summary>
        /// Returns null when the native call reports BAD_PARAMETER, which this code treats as an
        /// unknown topic handle; any other failure goes through CheckResult, and the native struct
        /// is finalized on every path, including the null return.
        /// </summary>
        public TopicBuiltinTopicData TryGetDiscoveredTopicData(in InstanceHandle topicHandle)
        {
            topicHandle.ToNative(out DDS_InstanceHandle_t handle);
            DDS_TopicBuiltinTopicData nativeData = new DDS_TopicBuiltinTopicData();
            DDS_TopicBuiltinTopicData.initialize(out nativeData);

            try
            {
                var retVal = DDS_DomainParticipant.
                                get_discovered_topic_data(Handle,
                                                            ref nativeData,
                                                            in handle);
                if (retVal == DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER)
                {
                    return null;
                }

                ReturnCode.CheckResult(retVal);
                return new TopicBuiltinTopicData(ref nativeData);
            }
            finally
            {
                DDS_TopicBuiltinTopicData.finalize(ref nativeData);
            }
        }

        /// <summary>
        /// Turns TryGetDiscoveredTopicData's null result back into a BAD_PARAMETER return code
        /// passed to CheckResult, so a missing topic is reported the same way as other native
        /// failures.
        /// </summary>
        public TopicBuiltinTopicData GetDiscoveredTopicData(in InstanceHandle topicHandle)
        {
            var discoveryData = this.TryGetDiscoveredTopicData(in topicHandle);

            if (discoveryData == null)
            {
                ReturnCode.CheckResult(DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }

            return discoveryData;
        }

        /// <summary>
        /// Same null-on-BAD_PARAMETER handling and finalize-in-finally as
        /// TryGetDiscoveredTopicData, for participant data.
        /// </summary>
        public ParticipantBuiltinTopicData TryGetDiscoveredParticipantData(in InstanceHandle participantHandle)
        {
            participantHandle.ToNative(out DDS_InstanceHandle_t handle);
            DDS_ParticipantBuiltinTopicData nativeData = new DDS_ParticipantBuiltinTopicData();
            DDS_ParticipantBuiltinTopicData.initialize(out nativeData);

            try
            {
                var retVal = DDS_DomainParticipant.
                                get_discovered_participant_data(Handle,
                                                            ref nativeData,
                                                            in handle);
                if (retVal == DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER)
                {
                    return null;
                }

                ReturnCode.CheckResult(retVal);
                return new ParticipantBuiltinTopicData(ref nativeData);
            }
            finally
            {
                DDS_ParticipantBuiltinTopicData.finalize(ref nativeData);
            }
        }

        /// <summary>
        /// Same conversion of a null result into BAD_PARAMETER as GetDiscoveredTopicData.
        /// </summary>
        public ParticipantBuiltinTopicData GetDiscoveredParticipantData(in InstanceHandle participantHandle)
        {
            var discoveryData = TryGetDiscoveredParticipantData(in participantHandle);

            if (discoveryData == null)
            {
                ReturnCode.CheckResult(DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER);
            }

            return discoveryData;
        }

        /// <summary>
        /// Installs the shared static forwarder's participant listener with the status mask cast to
        /// a 32-bit unsigned value and RENLAREXBool.False as the final flag.
        /// </summary>
        public void SetListener(StatusMask mask)
        {
            ReturnCode.CheckResult(
                DDS_DomainParticipant.set_listenerI(
                                        Handle,
                                        in listenerForwarder.participantListener,
                                        (UInt32)mask,
                                        RENLAREXBool.False
                ));
        }

        /// <summary>
        /// True only when the native call returns DDS_Boolean.True for the converted handle.
        /// </summary>
        internal bool ContainsEntity(in InstanceHandle handle)
        {
            handle.ToNative(out DDS_InstanceHandle_t nativeHandle);
            return DDS_DomainParticipant.contains_entity(Handle, in nativeHandle) ==
                                            DDS_Boolean.True;
        }

        /// <summary>
        /// Deletes every child entity the native participant contains and checks the return code;
        /// the participant itself stays alive.
        /// </summary>
        internal void DisposeContainedEntities()
        {
            ReturnCode.CheckResult(
                        DDS_DomainParticipant.delete_contained_entities(Handle));
        }

        /// <summary>
        /// CheckNotClosed receives the handle and the entity name "DomainParticipant" before the
        /// raw pointer is returned.
        /// </summary>
        internal override IntPtr EntityHandle
        {
            get
            {
                return ReturnCode.CheckNotClosed(Handle, "DomainParticipant").Ptr;
            }
        }

        /// <summary>
        /// Builds a reference sequence mapping native participant entries to managed
        /// DomainParticipant objects through NativeStorage.
        /// </summary>
        internal static NativeReferenceSeq
                <DDS_DomainParticipantSeq, DomainParticipant>
                CreateSequence()
        {
            return new NativeReferenceSeq
                    <DDS_DomainParticipantSeq, DomainParticipant>
                    (NativeStorage);
        }

        /// <summary>
        /// Native cleanup runs only on the managed-dispose path with a valid handle: contained
        /// entities first, because the participant is deleted afterwards, then the handle is marked
        /// invalid. Disposed is set on every path.
        /// </summary>
        internal override void Dispose(bool freeManagedResources)
        {
            if (freeManagedResources && !Handle.IsInvalid)
            {
                DDS_DomainParticipant.delete_contained_entities(Handle);
                DeleteNative(Handle.Ptr);
                Handle.SetHandleAsInvalid();
            }

            Disposed = true;
        }

        /// <summary>
        /// Creates the native participant, ties it to the managed object and returns a handle whose
        /// release callback deletes it; a failure after creation deletes the native participant
        /// before rethrowing.
        /// </summary>
        private static DDS_DomainParticipant CreateNative(
                int domainId,
                ref DDS_DomainParticipantQos nativeQos,
                object managedParticipant,
                bool enable)
        {
            NativeDomainParticipantFactory factory =
                DomainParticipantFactory.Instance.Native;

            // Sets the user-object storage for each topic and content-filtered topic to one
            // pointer's size, for example 8 bytes in a 64-bit process.
            nativeQos.user_object.content_filtered_topic_user_object.size = IntPtr.Size;
            nativeQos.user_object.topic_user_object.size = IntPtr.Size;
            IntPtr participant;
            if (enable)
            {
                // No native listener and a zero mask are passed at creation, so listener callbacks
                // start only after SetListener.
                participant = DDS_DomainParticipantFactoryExt.create_participant(
                         factory.Handle,
                         domainId,
                         in nativeQos,
                         IntPtr.Zero,
                         0);
            }
            else
            {
                participant = DDS_DomainParticipantFactoryExt.create_participant_disabled(
                         factory.Handle,
                         domainId,
                         in nativeQos,
                         IntPtr.Zero,
                         0);
            }

            // The QoS struct is finalized right after the create call and before the participant
            // pointer is checked, so it is released whether or not creation succeeded.
            _ = ReturnCode.CheckResult(
                DDS_DomainParticipantQos.finalize(ref nativeQos));
            ReturnCode.CheckResult(participant);

            try
            {
                // Links the native participant to the managed object; an exception from this step
                // or from wrapping and checking the handle reaches the catch below.
                SetManagedEntity(participant, managedParticipant);

                var nativeParticipant = new DDS_DomainParticipant(participant,
                    TryDeleteNative);

                ReturnCode.CheckResult(nativeParticipant);

                return nativeParticipant;
            }
            catch (Exception)
            {
                // Deletes the half-set-up native participant so the failure leaves no native
                // entity behind, then rethrows the original exception.
                TryDeleteNative(participant);
                throw;
            }
        }

        /// <summary>
        /// Deletes the participant through the factory singleton's handle; Dispose uses this after
        /// it has removed the contained entities.
        /// </summary>
        private static void DeleteNative(IntPtr participant)
        {
            NativeEntity.DestroyEntity(participant, (ptr) =>
                DDS_DomainParticipantFactory.delete_participant(
                                        DomainParticipantFactory.Instance.Native.Handle,
                                        ptr));
        }

        /// <summary>
        /// Same deletion as DeleteNative, but reports success as a bool through ReturnCode.IsOk; it
        /// serves as the handle's release callback and as the cleanup in CreateNative's catch
        /// block.
        /// </summary>
        private static bool TryDeleteNative(IntPtr participant)
        {
            return ReturnCode.IsOk
                    (NativeEntity.TryDestroyEntity(participant, (ptr) =>
                        DDS_DomainParticipantFactory.delete_participant(
                                                DomainParticipantFactory.Instance.Native.Handle,
                                                ptr)));
        }
    }
}
