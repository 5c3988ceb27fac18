using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using RENLAREXBool = Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_SubscriptionBuiltinTopicData
    {
        // ----------------------------------------------------------------------
        // Membership
        // ----------------------------------------------------------------------
        // Maps to DDS_SubscriptionBuiltinTopicData.key.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t key;
        // Maps to DDS_SubscriptionBuiltinTopicData.participant_key.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t participant_key;
        // Maps to DDS_SubscriptionBuiltinTopicData.topic_name.
        internal System.IntPtr topic_name;
        // Maps to DDS_SubscriptionBuiltinTopicData.type_name.
        internal System.IntPtr type_name;
        // Maps to DDS_SubscriptionBuiltinTopicData.durability.
        internal DDS_DurabilityQosPolicy durability;
        // Maps to DDS_SubscriptionBuiltinTopicData.deadline.
        internal DDS_DeadlineQosPolicy deadline;
        // Maps to DDS_SubscriptionBuiltinTopicData.latency_budget.
        internal DDS_LatencyBudgetQosPolicy latency_budget;
        // Maps to DDS_SubscriptionBuiltinTopicData.liveliness.
        internal DDS_LivelinessQosPolicy liveliness;
        // Maps to DDS_SubscriptionBuiltinTopicData.reliability.
        internal DDS_ReliabilityQosPolicy reliability;
        // Maps to DDS_SubscriptionBuiltinTopicData.ownership.
        internal DDS_OwnershipQosPolicy ownership;
        // Maps to DDS_SubscriptionBuiltinTopicData.destination_order.
        internal DDS_DestinationOrderQosPolicy destination_order;
        // Maps to DDS_SubscriptionBuiltinTopicData.user_data.
        internal DDS_UserDataQosPolicy user_data;
        // Maps to DDS_SubscriptionBuiltinTopicData.time_based_filter.
        internal DDS_TimeBasedFilterQosPolicy time_based_filter;
        // Maps to DDS_SubscriptionBuiltinTopicData.presentation.
        internal DDS_PresentationQosPolicy presentation;
        // Maps to DDS_SubscriptionBuiltinTopicData.partition.
        internal DDS_PartitionQosPolicy partition;
        // Maps to DDS_SubscriptionBuiltinTopicData.topic_data.
        internal DDS_TopicDataQosPolicy topic_data;
        // Maps to DDS_SubscriptionBuiltinTopicData.group_data.
        internal DDS_GroupDataQosPolicy group_data;
        // Maps to DDS_SubscriptionBuiltinTopicData.type_consistency.
        internal DDS_TypeConsistencyEnforcementQosPolicy type_consistency;
        // Maps to DDS_SubscriptionBuiltinTopicData.type.
        internal System.IntPtr type;

        // Maps to DDS_SubscriptionBuiltinTopicData.representation.
        internal DDS_DataRepresentationQosPolicy representation;
        // Maps to DDS_SubscriptionBuiltinTopicData.data_tags.
        internal DDS_DataTags data_tags;
        internal System.IntPtr type_code;

        // Maps to DDS_SubscriptionBuiltinTopicData.subscriber_key.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t subscriber_key;
        // Maps to DDS_SubscriptionBuiltinTopicData.property.
        internal DDS_PropertyQosPolicy property;
        // Maps to DDS_SubscriptionBuiltinTopicData.unicast_locators.
        internal DDS_LocatorSeq unicast_locators;
        // Maps to DDS_SubscriptionBuiltinTopicData.multicast_locators.
        internal DDS_LocatorSeq multicast_locators;
        // Maps to DDS_SubscriptionBuiltinTopicData.content_filter_property.
        internal DDS_ContentFilterProperty_t content_filter_property;
        // Maps to DDS_SubscriptionBuiltinTopicData.virtual_guid.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_GUID_t virtual_guid;
        // Maps to DDS_SubscriptionBuiltinTopicData.service.
        internal DDS_ServiceQosPolicy service;
        // Maps to DDS_SubscriptionBuiltinTopicData.rtps_protocol_version.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_ProtocolVersion_t rtps_protocol_version;
        // Maps to DDS_SubscriptionBuiltinTopicData.rtps_vendor_id.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_VendorId_t rtps_vendor_id;
        // Maps to DDS_SubscriptionBuiltinTopicData.product_version.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_ProductVersion_t product_version;
        // Maps to DDS_SubscriptionBuiltinTopicData.disable_positive_acks.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean disable_positive_acks;
        // Maps to DDS_SubscriptionBuiltinTopicData.expects_inline_qos.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean expects_inline_qos;
        // Maps to DDS_SubscriptionBuiltinTopicData.receive_queue_size.
        internal int receive_queue_size;
        // Maps to DDS_SubscriptionBuiltinTopicData.is_incompatible.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean is_incompatible;
        // Maps to DDS_SubscriptionBuiltinTopicData.subscription_name.
        internal DDS_EntityNameQosPolicy subscription_name;

        // Maps to DDS_SubscriptionBuiltinTopicData.trust_protection_info.
        internal DDS_EndpointTrustProtectionInfo trust_protection_info;
        // Maps to DDS_SubscriptionBuiltinTopicData.trust_algorithm_info.
        internal DDS_EndpointTrustAlgorithmInfo trust_algorithm_info;


        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionBuiltinTopicData_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_SubscriptionBuiltinTopicData self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionBuiltinTopicData_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_SubscriptionBuiltinTopicData self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionBuiltinTopicData_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_SubscriptionBuiltinTopicData self, in DDS_SubscriptionBuiltinTopicData from);
    };

    // ----------------------------------------------------------------------
    // Classes
    // ----------------------------------------------------------------------

    // Structure of the communication status of DDS_DataReader

    // A storage class for the current status of DDS_DataReader
    // communication.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_SubscriptionMatchedStatus
    {
        // The total cumulative number of times that the concerned
        // DataReader discovered a "match" with a DataWriter.

        // That is, it had previously "unmatched" the same DataWriter,
        // or it had not previously been aware of that DataWriter.

        // This increases every time a new match is discovered.
        internal int total_count;

        // The incremental number of times that the concerned
        // DataReader discovered a "match" with a DataWriter.

        // That is, it had previously "unmatched" the same DataWriter,
        // or it had not previously been aware of that DataWriter.
        // Reset to zero every time the communication status is accessed.
        internal int total_count_change;

        // The number of DataWriters currently matched to the
        // concerned DataReader.
        internal int current_count;

        // The highest simultaneous number of matching DataWriters that
        // have been tracked at the same time by this reader.
        internal int current_count_peak;

        // The change in the number of publications currently matched with
        // the concerned DataReader since the last time the status was read
        // by the application.
        internal int current_count_change;

        // Ths handle to the last DataWriter that either matched or
        // unmatched the DataReader.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_InstanceHandle_t last_publication_handle;


        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionMatchedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_SubscriptionMatchedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionMatchedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_SubscriptionMatchedStatus self, in DDS_SubscriptionMatchedStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionMatchedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_SubscriptionMatchedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SubscriptionMatchedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_SubscriptionMatchedStatus left, in DDS_SubscriptionMatchedStatus right);
    };

    // Confugurable limits for certain resources of a DomainParticipant.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_SystemResourceLimitsQosPolicy
    {
        internal int max_objects_per_thread;

        internal int initial_objects_per_thread;

    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_TCKind : int
    {
        /* Values of enum type DDS_TCKind */
        DDS_TK_NULL,
        DDS_TK_SHORT,
        DDS_TK_LONG,
        DDS_TK_USHORT,
        DDS_TK_ULONG,
        DDS_TK_FLOAT,
        DDS_TK_DOUBLE,
        DDS_TK_BOOLEAN,
        DDS_TK_CHAR,
        DDS_TK_OCTET,
        DDS_TK_STRUCT,
        DDS_TK_UNION,
        DDS_TK_ENUM,
        DDS_TK_STRING,
        DDS_TK_SEQUENCE,
        DDS_TK_ARRAY,
        DDS_TK_ALIAS,
        DDS_TK_LONGLONG,
        DDS_TK_ULONGLONG,
        DDS_TK_LONGDOUBLE,
        DDS_TK_WCHAR,
        DDS_TK_WSTRING,
        DDS_TK_VALUE,
        DDS_TK_SPARSE,
        DDS_TK_RAW_BYTES = 126,
        DDS_TK_RAW_BYTES_KEYED,

        DDS_TK_FINAL_EXTENSIBILITY = 16384,
        DDS_TK_MUTABLE_EXTENSIBILITY = 8192,

        UNKNOWN_VALUE_DDS_TK_FLAT_DATA_LANGUAGE_BINDING = 8193,

        UNKNOWN_VALUE_DDS_TK_SHMEM_REF_TRANSFER_MODE = 8194,
    }

    // A name-value pair of strings
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_Tag
    {
        // Maps to DDS_Tag.name.
        internal System.IntPtr name;
        // Maps to DDS_Tag.value.
        internal System.IntPtr value;
    };

    // Thread kind.
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_ThreadBlockingKind : int
    {
        /* Values of enum type DDS_ThreadBlockingKind */
        DDS_SEMAPHORE_BLOCKING_KIND,
        DDS_SPIN_BLOCKING_KIND,
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ThreadFactory
    {
        internal System.IntPtr factory_data;
        internal System.IntPtr create_thread;
        internal System.IntPtr delete_thread;
    };

    // How CPUs will be rotated between threads with the same or similar configuration.
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_ThreadSettingsCpuRotationKind : int
    {
        /* Values of enum type DDS_ThreadSettingsCpuRotationKind */
        // No rotation, cpus in the cpu_list will be used in order.

        // this will always count from zero, and create contention
        // among many threads
        DDS_THREAD_SETTINGS_CPU_NO_ROTATION,

        // Round-robin rotation, cpus in the cpu_list will be used,
        // rotating between the different cpus. Every use will automatically
        // be recorded by using an index, to avoid contention.
        DDS_THREAD_SETTINGS_CPU_RR_ROTATION
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ThreadSettings_t
    {
        internal uint mask;
        internal int priority;
        internal int stack_size;
        internal DDS_LongSeq cpu_list;
        internal DDS_ThreadSettingsCpuRotationKind cpu_rotation;
        internal int num_uses;

        [DllImport("nddsc", EntryPoint = "DDS_ThreadSettings_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_ThreadSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_ThreadSettings_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_ThreadSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_ThreadSettings_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_ThreadSettings_t self, in DDS_ThreadSettings_t from);
    };

    // "Time Based Filter" QosPolicy for DataReader
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TimeBasedFilterQosPolicy
    {
        // Controls DDS_TimeBasedFilterQosPolicy.
        internal DDS_Duration_t minimum_separation;
    };

    // Represents timestamps as a pair of integers with second and
    // nanosecond precision.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_Time_t
    {
        // The number of seconds.
        internal long sec;
        // The number of nanoseconds.
        internal uint nanosec;
    };

    // ----------------------------------------------------------------------
    // Topic Built-in Topic Types
    // ----------------------------------------------------------------------

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicBuiltinTopicData
    {

        // Maps to DDS_TopicBuiltinTopicData.key.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t key;
        // Maps to DDS_TopicBuiltinTopicData.name.
        internal System.IntPtr name;
        // Maps to DDS_TopicBuiltinTopicData.type_name.
        internal System.IntPtr type_name;
        // Maps to DDS_TopicBuiltinTopicData.durability.
        internal DDS_DurabilityQosPolicy durability;
        // Maps to DDS_TopicBuiltinTopicData.durability_service.
        internal DDS_DurabilityServiceQosPolicy durability_service;
        // Maps to DDS_TopicBuiltinTopicData.deadline.
        internal DDS_DeadlineQosPolicy deadline;
        // Maps to DDS_TopicBuiltinTopicData.latency_budget.
        internal DDS_LatencyBudgetQosPolicy latency_budget;
        // Maps to DDS_TopicBuiltinTopicData.liveliness.
        internal DDS_LivelinessQosPolicy liveliness;
        // Maps to DDS_TopicBuiltinTopicData.reliability.
        internal DDS_ReliabilityQosPolicy reliability;
        // Maps to DDS_TopicBuiltinTopicData.transport_priority.
        internal DDS_TransportPriorityQosPolicy transport_priority;
        // Maps to DDS_TopicBuiltinTopicData.lifespan.
        internal DDS_LifespanQosPolicy lifespan;
        // Maps to DDS_TopicBuiltinTopicData.destination_order.
        internal DDS_DestinationOrderQosPolicy destination_order;
        // Maps to DDS_TopicBuiltinTopicData.history.
        internal DDS_HistoryQosPolicy history;
        // Maps to DDS_TopicBuiltinTopicData.resource_limits.
        internal DDS_ResourceLimitsQosPolicy resource_limits;
        // Maps to DDS_TopicBuiltinTopicData.ownership.
        internal DDS_OwnershipQosPolicy ownership;
        // Maps to DDS_TopicBuiltinTopicData.topic_data.
        internal DDS_TopicDataQosPolicy topic_data;

        // Maps to DDS_TopicBuiltinTopicData.representation.
        internal DDS_DataRepresentationQosPolicy representation;

        [DllImport("nddsc", EntryPoint = "DDS_TopicBuiltinTopicData_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_TopicBuiltinTopicData self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicBuiltinTopicData_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TopicBuiltinTopicData self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicBuiltinTopicData_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_TopicBuiltinTopicData self, in DDS_TopicBuiltinTopicData from);
    };

    // Topic Data for use with the built-in topic DDS_TOPIC_TOPIC_NAME
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicDataQosPolicy
    {
        internal DDS_OctetSeq value;


        [DllImport("nddsc", EntryPoint = "DDS_TopicDataQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_TopicDataQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicDataQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TopicDataQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicDataQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_TopicDataQosPolicy self, in DDS_TopicDataQosPolicy from);
    };

    // A listener for traccking transitions in the DDS_TopicEntity.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicEntityListener
    {
        internal System.IntPtr on_before_create;


        internal System.IntPtr on_after_create;


        internal System.IntPtr on_before_delete;
        // The registered instance has been deleted.
        // The memory for the instance should no longer be considered valid. Any
        // reference to this instance that the listener has stored will be dangling;
        // it should not be used anymore.

        internal System.IntPtr on_after_delete;
        internal System.IntPtr on_before_set_qos;


        internal System.IntPtr on_after_set_qos;
        internal System.IntPtr on_before_set_listener;


        internal System.IntPtr on_after_set_listener;


        internal System.IntPtr on_get_listener;
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicListener
    {
        internal DDS_Listener as_listener;

        internal System.IntPtr on_inconsistent_topic;

        [DllImport("nddsc", EntryPoint = "DDS_TopicListener_on_inconsistent_topic_noop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void on_inconsistent_topic_noop(System.IntPtr listener_data, DDS_Topic topic, in DDS_InconsistentTopicStatus status);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicProtocolQosPolicy
    {
        // RENLAREX Data Distribution Service must know if a Topic is a vendor-specific entity.
        // This is done to ensure interoperability of built-in entities and User Data/
        // Group Data/ Topic Data QoS with implementations from other vendors.
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean vendor_specific_entity;


    };

    /* QoS for DDS_TopicEntity */
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicQos
    {
        internal DDS_TopicDataQosPolicy topic_data;
        internal DDS_DurabilityQosPolicy durability;
        internal DDS_DurabilityServiceQosPolicy durability_service;
        internal DDS_DeadlineQosPolicy deadline;
        internal DDS_LatencyBudgetQosPolicy latency_budget;
        internal DDS_LivelinessQosPolicy liveliness;
        internal DDS_ReliabilityQosPolicy reliability;
        internal DDS_DestinationOrderQosPolicy destination_order;
        internal DDS_HistoryQosPolicy history;
        internal DDS_ResourceLimitsQosPolicy resource_limits;
        internal DDS_TransportPriorityQosPolicy transport_priority;
        internal DDS_LifespanQosPolicy lifespan;
        internal DDS_OwnershipQosPolicy ownership;
        internal DDS_DataRepresentationQosPolicy representation;

        internal DDS_TopicProtocolQosPolicy protocol;


        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_TopicQos self, in DDS_TopicQos other);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t print(in DDS_TopicQos self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_to_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string(in DDS_TopicQos self, System.IntPtr @string, System.IntPtr string_size);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(in DDS_TopicQos self, System.IntPtr @string, System.IntPtr string_size, in DDS_TopicQos @base, in DDS_QosPrintFormat format);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_TopicQos self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_TopicQos self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_TopicQos self, in DDS_TopicQos source);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQos_get_print_all_sentinelI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr get_print_all_sentinelI();
    };


    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicQueryDispatchQosPolicy
    {
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean enable;
        internal DDS_Duration_t publication_period;
        internal int samples_per_period;

        [DllImport("nddsc", EntryPoint = "DDS_TopicQueryDispatchQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_TopicQueryDispatchQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQueryDispatchQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_TopicQueryDispatchQosPolicy self, in DDS_TopicQueryDispatchQosPolicy src);
    }


    // A structure dealing with the configuration of a DDS_TopicQuerySelection

    // This structure determines which filter will be used to select
    // which published data should be sent to the Subscriber.
    //
    // A Topic Query can only use one chosen filter.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicQuerySelection
    {
        // Controls the class of the filter to be used.
        internal System.IntPtr filter_class_name;
        // Controls the filter expression to be used.
        internal System.IntPtr filter_expression;
        // Controls the filter parameters to be used.
        internal DDS_StringSeq filter_parameters;
        internal DDS_TopicQuerySelectionKind kind;

        [DllImport("nddsc", EntryPoint = "DDS_TopicQuerySelection_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_TopicQuerySelection self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQuerySelection_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TopicQuerySelection self);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQuerySelection_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_TopicQuerySelection self, in DDS_TopicQuerySelection from);

        [DllImport("nddsc", EntryPoint = "DDS_TopicQuerySelection_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_TopicQuerySelection right, in DDS_TopicQuerySelection left);
    };

    // The type of a query selection.

    // The query selection can be one of the following kinds.
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_TopicQuerySelectionKind : int
    {
        /* Values of enum type DDS_TopicQuerySelectionKind */
        // Used when the query selection requests the publisher to
        //  send a snapshot of the matching data from the writer history.
        DDS_TOPIC_QUERY_SELECTION_KIND_HISTORY_SNAPSHOT,
        // Used when the query selection requests the delivery of samples
        //  matching the selection criteria as they are added to the DataWriter queue.
        DDS_TOPIC_QUERY_SELECTION_KIND_CONTINUOUS
    };

    // ----------------------------------------------------------------------
    // DDS_Topic
    // ----------------------------------------------------------------------
    // This structure is used to model a DDS_Topic in the DDS_TopicGenericDescription class hierarchy.
    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TopicWrapperI
    {
        // Base class, which is not polymorphic.
        internal System.IntPtr _as_Entity;

        // Base class, which is not polymorphic.
        internal System.IntPtr _as_TopicDescription;

        internal System.IntPtr _impl;

    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportBuiltinQosPolicy
    {

        internal int mask;

        [DllImport("nddsc", EntryPoint = "DDS_TransportBuiltinQosPolicy_fromStringSeq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool fromStringSeq(ref DDS_TransportBuiltinQosPolicy self, in DDS_StringSeq @in);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportEncapsulationQosPolicy
    {
        internal DDS_TransportEncapsulationSettingsSeq value;

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_TransportEncapsulationQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportEncapsulationQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_TransportEncapsulationQosPolicy self, in DDS_TransportEncapsulationQosPolicy from);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportEncapsulationSettings_t
    {
        internal DDS_StringSeq transports;
        internal DDS_EncapsulationIdSeq encapsulations;

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettings_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_TransportEncapsulationSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettings_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportEncapsulationSettings_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportEncapsulationSettings_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_TransportEncapsulationSettings_t self, in DDS_TransportEncapsulationSettings_t from);
    };


    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportInfo_t
    {
        internal int class_id;
        internal int message_size_max;

        [DllImport("nddsc", EntryPoint = "DDS_TransportInfo_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_TransportInfo_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportInfo_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportInfo_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportInfo_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_TransportInfo_t self, in DDS_TransportInfo_t from);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportMulticastMappingFunction_t
    {
        internal System.IntPtr dll;
        internal System.IntPtr function_name;

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingFunction_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_TransportMulticastMappingFunction_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingFunction_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportMulticastMappingFunction_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingFunction_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_TransportMulticastMappingFunction_t self, in DDS_TransportMulticastMappingFunction_t from);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingFunction_t_is_equal", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool is_equal(in DDS_TransportMulticastMappingFunction_t left, in DDS_TransportMulticastMappingFunction_t right);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportMulticastMappingQosPolicy
    {
        internal DDS_TransportMulticastMappingSeq value;

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_TransportMulticastMappingQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportMulticastMappingQosPolicy self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr copy(ref DDS_TransportMulticastMappingQosPolicy self, in DDS_TransportMulticastMappingQosPolicy from);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMappingQosPolicy_to_TransportMulticastSettings", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_TransportMulticastSettings(in DDS_TransportMulticastMappingQosPolicy self, System.IntPtr topic_name, ref DDS_TransportMulticastSettings_t tmp);
    };

    [StructLayout(LayoutKind.Sequential)]
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_TransportMulticastMapping_t
    {
        internal System.IntPtr addresses;
        internal System.IntPtr topic_expression;
        internal DDS_TransportMulticastMappingFunction_t mapping_function;

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMapping_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_TransportMulticastMapping_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMapping_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_TransportMulticastMapping_t self);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMapping_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_TransportMulticastMapping_t self, in DDS_TransportMulticastMapping_t from);

        [DllImport("nddsc", EntryPoint = "DDS_TransportMulticastMapping_t_is_equal", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool is_equal(in DDS_TransportMulticastMapping_t left, in DDS_TransportMulticastMapping_t right);
    };
}
