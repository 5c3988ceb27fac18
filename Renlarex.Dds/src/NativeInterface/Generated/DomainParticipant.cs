using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DatabaseQosPolicy
    {
        internal DDS_ThreadSettings_t thread;

        internal DDS_Duration_t shutdown_timeout;

        internal DDS_Duration_t cleanup_period;

        internal DDS_Duration_t shutdown_cleanup_period;

        internal Int32 initial_records;

        internal Int32 max_skiplist_level;

        internal Int32 table_allocation_block_size;

        internal Int32 max_weak_references;

        internal Int32 initial_weak_references;

        [DllImport("nddsc", EntryPoint = "DDS_DatabaseQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_DatabaseQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DatabaseQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_DatabaseQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DatabaseQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DatabaseQosPolicy self, in DDS_DatabaseQosPolicy from);
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DeadlineQosPolicy
    {
        internal DDS_Duration_t period;
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DiscoveryBuiltinReaderFragmentationResourceLimits_t
    {
        internal DDS_Boolean disable_fragmentation_support;
        internal Int32 max_fragmented_samples;
        internal Int32 initial_fragmented_samples;
        internal Int32 max_fragmented_samples_per_remote_writer;
        internal Int32 max_fragments_per_sample;
        internal DDS_Boolean dynamically_allocate_fragmented_samples;
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DiscoveryConfigQosPolicy
    {
        internal DDS_Duration_t participant_liveliness_lease_duration;
        
        internal DDS_Duration_t participant_liveliness_assert_period;

        internal DDS_Duration_t participant_announcement_period;
        
        internal DDS_RemoteParticipantPurgeKind remote_participant_purge_kind;

        internal DDS_Duration_t max_liveliness_loss_detection_period;
        
        internal Int32 initial_participant_announcements;
        
        internal Int32 new_remote_participant_announcements;
        
        internal DDS_Duration_t min_initial_participant_announcement_period;
        
        internal DDS_Duration_t max_initial_participant_announcement_period;
        
        internal DDS_BuiltinTopicReaderResourceLimits_t participant_reader_resource_limits;   
        
        internal DDS_RtpsReliableReaderProtocol_t publication_reader;
        
        internal DDS_BuiltinTopicReaderResourceLimits_t publication_reader_resource_limits;
        
        internal DDS_RtpsReliableReaderProtocol_t subscription_reader;
        
        internal DDS_BuiltinTopicReaderResourceLimits_t subscription_reader_resource_limits; 
        
        internal DDS_RtpsReliableWriterProtocol_t publication_writer;
        
        internal DDS_WriterDataLifecycleQosPolicy publication_writer_data_lifecycle;
        
        internal DDS_RtpsReliableWriterProtocol_t subscription_writer;
        
        internal DDS_WriterDataLifecycleQosPolicy subscription_writer_data_lifecycle;
        
        internal Int32 endpoint_plugin_redundancy_level;
        
        internal Int32 builtin_discovery_plugins;
        
        internal UInt32 enabled_builtin_channels;
        
        internal DDS_ReliabilityQosPolicyKind participant_message_reader_reliability_kind;
        
        internal DDS_RtpsReliableReaderProtocol_t participant_message_reader;
        
        internal DDS_RtpsReliableWriterProtocol_t participant_message_writer;
        
        internal DDS_PublishModeQosPolicy publication_writer_publish_mode;
        
        internal DDS_PublishModeQosPolicy subscription_writer_publish_mode;
        
        internal DDS_AsynchronousPublisherQosPolicy asynchronous_publisher;
        
        internal DDS_Duration_t default_domain_announcement_period;
        
        internal DDS_Boolean ignore_default_domain_announcements;
        
        internal DDS_RtpsReliableWriterProtocol_t service_request_writer;
        
        internal DDS_WriterDataLifecycleQosPolicy service_request_writer_data_lifecycle;
        
        internal DDS_PublishModeQosPolicy service_request_writer_publish_mode;
        
        internal DDS_RtpsReliableReaderProtocol_t service_request_reader;
        
        internal DDS_Duration_t locator_reachability_assert_period;
        
        internal DDS_Duration_t locator_reachability_lease_duration;
        
        internal DDS_Duration_t locator_reachability_change_detection_period;
        
        internal DDS_RtpsReliableWriterProtocol_t secure_volatile_writer;
        
        internal DDS_PublishModeQosPolicy secure_volatile_writer_publish_mode;
        
        internal DDS_RtpsReliableReaderProtocol_t secure_volatile_reader;
        
        internal Int32 endpoint_type_object_lb_serialization_threshold;
        
        internal DDS_Duration_t dns_tracker_polling_period;
        
        internal DDS_PublishModeQosPolicy participant_configuration_writer_publish_mode;
        
        internal DDS_RtpsReliableWriterProtocol_t participant_configuration_writer;
        
        internal DDS_WriterDataLifecycleQosPolicy participant_configuration_writer_data_lifecycle;
        
        internal DDS_RtpsReliableReaderProtocol_t participant_configuration_reader;
        
        internal DDS_BuiltinTopicReaderResourceLimits_t participant_configuration_reader_resource_limits;
        
        internal DDS_Boolean sedp_rely_on_spdp_only;
        
        internal DDS_LatencyBudgetQosPolicy publication_writer_latency_budget;
        
        internal DDS_Boolean publication_writer_push_on_write;
        
        internal DDS_LatencyBudgetQosPolicy subscription_writer_latency_budget;
        
        internal DDS_Boolean subscription_writer_push_on_write;
        
        internal DDS_RtpsReliableWriterProtocol_t participant_state_writer;
        
        internal DDS_LatencyBudgetQosPolicy participant_state_writer_latency_budget;
        
        internal DDS_Boolean participant_state_writer_push_on_write;
        
        internal DDS_PublishModeQosPolicy participant_state_writer_publish_mode;
        
        internal DDS_RtpsReliableReaderProtocol_t participant_proxy_reader;

        internal DDS_DiscoveryBuiltinReaderFragmentationResourceLimits_t participant_proxy_reader_fragmentation_resource_limits;

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryConfigQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_DiscoveryConfigQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryConfigQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_DiscoveryConfigQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryConfigQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DiscoveryConfigQosPolicy self, in DDS_DiscoveryConfigQosPolicy from);

    }


    /// <summary>
    /// Specifies the order in which samples are logically ordered for the data readers
    /// attached to the Subscriber.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_DestinationOrderQosPolicyKind
    {
        /// <summary>
        /// Data are logically ordered by their reception time.
        /// </summary>
        DDS_BY_RECEPTION_TIMESTAMP_DESTINATIONORDER_QOS = 0,

        /// <summary>
        /// Data are logically ordered by the timestamp set by the
        /// DataWriter when the DataWriter wrote the data.
        /// </summary>
        DDS_BY_SOURCE_TIMESTAMP_DESTINATIONORDER_QOS = 1
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_DestinationOrderQosPolicyScopeKind
    {
	    DDS_INSTANCE_SCOPE_DESTINATIONORDER_QOS = 0,
	    DDS_TOPIC_SCOPE_DESTINATIONORDER_QOS = 1
    }

    /// <summary>
    /// Controls the order in which samples are logically ordered for the data readers
    /// attached to the Subscriber.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DestinationOrderQosPolicy
    {
        internal DDS_DestinationOrderQosPolicyKind kind;

        internal DDS_DestinationOrderQosPolicyScopeKind scope;

        internal DDS_Duration_t source_timestamp_tolerance;
    }

    /// <summary>
    /// Controls how a domain participant discovers remote participants and their endpoints.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DiscoveryQosPolicy
    {
        internal DDS_StringSeq enabled_transports;

        internal DDS_StringSeq initial_peers;

        internal DDS_StringSeq multicast_receive_addresses;

        internal Int32 metatraffic_transport_priority;
        
        internal DDS_Boolean accept_unknown_peers;
        
        /// <summary>
        /// Whether Endpoint Discovery should discover Endpoints (Publications and Subscriptions) in
        /// the current domain.
        /// 
        /// By default, RENLAREX Connext uses the Simple Endpoint Discovery Protocol (SEDP) to discover
        /// endpoints in the system. Setting this flag to false can be useful when we want to avoid
        /// creating SEDP discovery endpoints, for example to reduce the memory needed, or when we
        /// don't want a DomainParticipant to learn about the existence of Endpoints in the system.
        /// </summary>
        internal DDS_Boolean enable_endpoint_discovery;

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_DiscoveryQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_DiscoveryQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DiscoveryQosPolicy self, in DDS_DiscoveryQosPolicy from);

        [DllImport("nddsc", EntryPoint = "DDS_DiscoveryQosPolicy_get_default", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_default(ref DDS_DiscoveryQosPolicy self);
    }

    /// <summary>
    /// Parameters structure for creating a Domain Participant.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantConfigParams_t {
        internal Int32   domain_id;
        
        internal IntPtr participant_name;

        internal IntPtr participant_qos_library_name;

        internal IntPtr participant_qos_profile_name;

        internal IntPtr domain_entity_qos_library_name;

        internal IntPtr domain_entity_qos_profile_name;

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantConfigParams_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_DomainParticipantConfigParams_t self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantConfigParams_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_DomainParticipantConfigParams_t self);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantConfigParams_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DomainParticipantConfigParams_t self, in DDS_DomainParticipantConfigParams_t from);

        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantConfigParams_t_copyStringMember", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copyStringMember(IntPtr stringMemberPtr, IntPtr newStringValue);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantConfigParams_t_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_DomainParticipantConfigParams_t left, in DDS_DomainParticipantConfigParams_t right);
    }

    /// <summary>
    /// Defines all listener callbacks for a particular participant
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantEntityListener
    {
        internal IntPtr on_before_create; // DDS_DomainParticipantCreateParams_t* params // out the DomainParticipant to create 
        internal IntPtr on_after_create;
        internal IntPtr on_before_delete;
        internal IntPtr on_after_delete;
        internal IntPtr on_before_set_qos;// DDS_DomainParticipantQos* qos // in/out the DomainParticipant QoS to be updated
        internal IntPtr on_after_set_qos;
        internal IntPtr on_before_delete_contained; // DDS_DomainParticipantDeleteContainedParams_t* params // out the entity to be deleted
        internal IntPtr on_after_delete_contained;
        internal IntPtr on_before_set_listener;// DDS_DomainParticipantSetListenerParams_t* params // in/out the listeners and mask
        internal IntPtr on_after_set_listener;
        internal IntPtr on_get_listener;
    }


    /// <exclude />
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantFactoryEntityListener
    {
        internal DDS_DomainParticipantEntityListener participant; // DDS_DomainParticipantEntityListener
        internal DDS_PublisherEntityListener publisher;           // DDS_PublisherEntityListener
        internal DDS_SubscriberEntityListener subscriber;         // DDS_SubscriberEntityListener
        internal DDS_DataWriterEntityListener datawriter;         // DDS_DataWriterEntityListener
        internal DDS_DataReaderEntityListener datareader;         // DDS_DataReaderEntityListener
        internal DDS_TopicEntityListener topic;                   // DDS_TopicEntityListener
        internal DDS_EntityListener entity;                       // DDS_EntityListener
        internal IntPtr param; // void*
    }

    /// <summary>
    /// QOS for a participant factory.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantFactoryQos
    {
        internal DDS_EntityFactoryQosPolicy entity_factory;
        internal DDS_SystemResourceLimitsQosPolicy resource_limits;
        internal DDS_ProfileQosPolicy profile;
        internal DDS_LoggingQosPolicy logging;
        internal DDS_MonitoringQosPolicy monitoring;

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_DomainParticipantFactoryQos self, in DDS_DomainParticipantFactoryQos other);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t print(in DDS_DomainParticipantFactoryQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string(in DDS_DomainParticipantFactoryQos self, IntPtr @string , IntPtr string_size);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(in DDS_DomainParticipantFactoryQos self, IntPtr @string, IntPtr string_size, in DDS_DomainParticipantFactoryQos @base, in DDS_QosPrintFormat format);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_DomainParticipantFactoryQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_DomainParticipantFactoryQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_DomainParticipantFactoryQos self, in DDS_DomainParticipantFactoryQos source);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantFactoryQos_get_print_all_sentinelI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_print_all_sentinelI();

    } 


    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantFactoryQosXMLInfo {
        internal RENLAREXBool isEntityFactoryTagPresent;
        internal RENLAREXBool isLoggingTagPresent;
        internal RENLAREXBool isMonitoringTagPresent;
    }

    /// <summary>
    /// Defines a callbacks for a particular participant.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantListener
    {
        internal DDS_Listener as_listener;

        internal DDS_TopicListener as_topiclistener;

        internal DDS_PublisherListener as_publisherlistener;
        
        internal DDS_SubscriberListener as_subscriberlistener;
        
        internal IntPtr on_invalid_local_identity_status_advance_notice;

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantListener_on_invalid_local_identity_status_advance_notice_noop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void on_invalid_local_identity_status_advance_notice_noop(
            IntPtr listener_data,
            DDS_DomainParticipant participant,
            in DDS_InvalidLocalIdentityAdvanceNoticeStatus invalid_local_identity_advance_notice_status);
    }

    /// <summary>
    /// Configures a domain participant.
    /// </summary>
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantProtocolQosPolicy
    {
        internal DDS_Boolean vendor_specific_entity;
    }


    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantProtocolStatus
    {
        internal Int64 corrupted_rtps_message_count;

        internal Int64 corrupted_rtps_message_count_change;

        internal DDS_Time_t last_corrupted_message_timestamp; 

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantProtocolStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_DomainParticipantProtocolStatus self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantProtocolStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_DomainParticipantProtocolStatus self, in DDS_DomainParticipantProtocolStatus source);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantProtocolStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_DomainParticipantProtocolStatus self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantProtocolStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_DomainParticipantProtocolStatus left, in DDS_DomainParticipantProtocolStatus right);
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantQos
    {
        internal DDS_UserDataQosPolicy user_data;

        internal DDS_EntityFactoryQosPolicy entity_factory;

        internal DDS_WireProtocolQosPolicy wire_protocol;

        internal DDS_TransportBuiltinQosPolicy transport_builtin;

        internal DDS_TransportUnicastQosPolicy default_unicast;

        internal DDS_DiscoveryQosPolicy discovery;

        internal DDS_DomainParticipantResourceLimitsQosPolicy resource_limits;

        internal DDS_EventQosPolicy  @event;

        internal DDS_ReceiverPoolQosPolicy receiver_pool;

        internal DDS_DatabaseQosPolicy database;

        internal DDS_DiscoveryConfigQosPolicy discovery_config;

        internal DDS_ExclusiveAreaQosPolicy exclusive_area;

        internal DDS_PropertyQosPolicy property;

        internal DDS_EntityNameQosPolicy participant_name;

        internal DDS_TransportMulticastMappingQosPolicy multicast_mapping;

        internal DDS_ServiceQosPolicy service;

        internal DDS_PartitionQosPolicy partition;

        internal DDS_UserObjectQosPolicy user_object;
        
        internal DDS_DomainParticipantProtocolQosPolicy protocol;
        
        internal DDS_TypeSupportQosPolicy type_support;

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_DomainParticipantQos self, in DDS_DomainParticipantQos other);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t print(in DDS_DomainParticipantQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string(in DDS_DomainParticipantQos self, IntPtr @string , IntPtr string_size);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(in DDS_DomainParticipantQos self, IntPtr @string, IntPtr string_size, in DDS_DomainParticipantQos @base, in DDS_QosPrintFormat format);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_DomainParticipantQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_DomainParticipantQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_DomainParticipantQos self, in DDS_DomainParticipantQos source);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_is_security_enabled", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_security_enabled(in DDS_DomainParticipantQos self);
        
        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_get_defaultI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_defaultI(ref DDS_DomainParticipantQos self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantQos_get_print_all_sentinelI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_print_all_sentinelI();
    }


    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_DomainParticipantResourceLimitsQosPolicy
    {
        internal DDS_AllocationSettings_t local_writer_allocation;

        internal DDS_AllocationSettings_t local_reader_allocation;

        internal DDS_AllocationSettings_t local_publisher_allocation;

        internal DDS_AllocationSettings_t local_subscriber_allocation;

        internal DDS_AllocationSettings_t local_topic_allocation;

        internal DDS_AllocationSettings_t remote_writer_allocation;

        internal DDS_AllocationSettings_t remote_reader_allocation;

        internal DDS_AllocationSettings_t remote_participant_allocation;

        internal DDS_AllocationSettings_t matching_writer_reader_pair_allocation;

        internal DDS_AllocationSettings_t matching_reader_writer_pair_allocation;

        internal DDS_AllocationSettings_t ignored_entity_allocation;

        internal DDS_AllocationSettings_t content_filtered_topic_allocation;

        internal DDS_AllocationSettings_t content_filter_allocation;

        internal DDS_AllocationSettings_t read_condition_allocation;

        internal DDS_AllocationSettings_t query_condition_allocation;

        internal DDS_AllocationSettings_t outstanding_asynchronous_sample_allocation;

        internal DDS_AllocationSettings_t flow_controller_allocation;

        internal Int32 local_writer_hash_buckets;

        internal Int32 local_reader_hash_buckets;

        internal Int32 local_publisher_hash_buckets;

        internal Int32 local_subscriber_hash_buckets;

        internal Int32 local_topic_hash_buckets;

        internal Int32 remote_writer_hash_buckets;

        internal Int32 remote_reader_hash_buckets;

        internal Int32 remote_participant_hash_buckets;

        internal Int32 matching_writer_reader_pair_hash_buckets;

        internal Int32 matching_reader_writer_pair_hash_buckets;

        internal Int32 ignored_entity_hash_buckets;

        internal Int32 content_filtered_topic_hash_buckets;

        internal Int32 content_filter_hash_buckets;

        internal Int32 flow_controller_hash_buckets;

        internal Int32 max_gather_destinations;

        internal Int32 participant_user_data_max_length;

        internal Int32 inter_participant_data_max_length;

        internal Int32 topic_data_max_length;

        internal Int32 publisher_group_data_max_length;

        internal Int32 subscriber_group_data_max_length;

        internal Int32 writer_user_data_max_length;

        internal Int32 reader_user_data_max_length;

        internal Int32 max_partitions;

        internal Int32 max_partition_cumulative_characters;

        internal DDS_Boolean default_partition_matches_all;

        internal DDS_Boolean allow_no_partitions;

        internal Int32 type_code_max_serialized_length;

        internal Int32 type_object_max_serialized_length;

        internal Int32 serialized_type_object_dynamic_allocation_threshold;

        internal Int32 type_object_max_deserialized_length;

        internal Int32 deserialized_type_object_dynamic_allocation_threshold;

        internal Int32 contentfilter_property_max_length;

        internal Int32 channel_seq_max_length;

        internal Int32 channel_filter_expression_max_length;

	    internal Int32 participant_property_list_max_length;
	
	    internal Int32 participant_property_string_max_length;

	    internal Int32 writer_property_list_max_length;
	    
	    internal Int32 writer_property_string_max_length;

	    internal Int32 reader_property_list_max_length;

	    internal Int32 reader_property_string_max_length;

	    internal Int32 plugin_info_parameter_max_length;
	
	    internal Int32 max_endpoint_groups;
	
	    internal Int32 max_endpoint_group_cumulative_characters;

	    internal Int32 transport_info_list_max_length;
	
	    internal DDS_DomainParticipantResourceLimitsIgnoredEntityReplacementKind ignored_entity_replacement_kind;
	
	    internal DDS_AllocationSettings_t remote_topic_query_allocation;

	    internal Int32 remote_topic_query_hash_buckets;

	    internal Int32 writer_data_tag_list_max_length;
	
	    internal Int32 writer_data_tag_string_max_length;
	
	    internal Int32 reader_data_tag_list_max_length;

	    internal Int32 reader_data_tag_string_max_length;

	    internal UInt32 shmem_ref_transfer_mode_max_segments;

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantResourceLimitsQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_DomainParticipantResourceLimitsQosPolicy self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantResourceLimitsQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_DomainParticipantResourceLimitsQosPolicy self);

        /// <exclude />
        [DllImport("nddsc", EntryPoint = "DDS_DomainParticipantResourceLimitsQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_DomainParticipantResourceLimitsQosPolicy dst, in DDS_DomainParticipantResourceLimitsQosPolicy src);

    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_DomainParticipantResourceLimitsIgnoredEntityReplacementKind
    {
        DDS_NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT = 0,
        DDS_NOT_ALIVE_FIRST_IGNORED_ENTITY_REPLACEMENT = 1
    }
}
