/*
 * Defines named numeric and string constants and small enums in namespace DDSMonitoring, with no
 * methods or state. Each constant lives in its own static class with one const field named Value,
 * so code reads it as RETCODE_OK.Value. Because these are const, the numbers are copied into each
 * calling assembly at compile time, so changing one means rebuilding its callers. The ulong
 * *_STATUS values and the RTPS_RESERVED_PORT_* and TRANSPORTBUILTIN_* kinds are single bits that
 * can be OR-ed into masks, and their MASK_* classes are ready-made combinations. RETCODE_* values
 * are plain codes compared for equality. Every *_QOS_POLICY_ID class has a matching
 * *_QOS_POLICY_NAME class holding a string, and RECEIVERPOOL has only a name.
 */
namespace DDSMonitoring
{
    /// <summary>
    /// Every *_QOS_POLICY_ID value in this file is distinct and falls either in 1 to 24 or in 1000
    /// to 1038, so an ID picks out exactly one policy and its matching _NAME class.
    /// </summary>
    public static class RESOURCELIMITS_QOS_POLICY_ID
    {
        public const int Value = 14;
    }

    public static class RESOURCELIMITS_QOS_POLICY_NAME
    {
        public const string Value = "ResourceLimits";
    }

    /// <summary>
    /// The RETCODE_* classes in this file cover every int from 0 to 12 exactly once, with
    /// RETCODE_OK at 0. They are plain ints rather than an enum, so nothing rejects an unlisted
    /// value, and each check must compare against a specific .Value.
    /// </summary>
    public static class RETCODE_ALREADY_DELETED
    {
        public const int Value = 9;
    }

    public static class RETCODE_BAD_PARAMETER
    {
        public const int Value = 3;
    }

    public static class RETCODE_ERROR
    {
        public const int Value = 1;
    }

    public static class RETCODE_ILLEGAL_OPERATION
    {
        public const int Value = 12;
    }

    public static class RETCODE_IMMUTABLE_POLICY
    {
        public const int Value = 7;
    }

    public static class RETCODE_INCONSISTENT_POLICY
    {
        public const int Value = 8;
    }

    public static class RETCODE_NOT_ENABLED
    {
        public const int Value = 6;
    }

    public static class RETCODE_NO_DATA
    {
        public const int Value = 11;
    }

    public static class RETCODE_OK
    {
        public const int Value = 0;
    }

    public static class RETCODE_OUT_OF_RESOURCES
    {
        public const int Value = 5;
    }

    public static class RETCODE_PRECONDITION_NOT_MET
    {
        public const int Value = 4;
    }

    public static class RETCODE_TIMEOUT
    {
        public const int Value = 10;
    }

    public static class RETCODE_UNSUPPORTED
    {
        public const int Value = 2;
    }

    /// <summary>
    /// The RTPS_RESERVED_PORT_* kinds take the bits 1, 2, 4 and 8, and the MASK_* classes below
    /// combine them.
    /// </summary>
    public static class RTPS_RESERVED_PORT_BUILTIN_MULTICAST
    {
        public const int Value = 2;
    }

    public static class RTPS_RESERVED_PORT_BUILTIN_UNICAST
    {
        public const int Value = 1;
    }

    /// <summary>
    /// -1 in two's complement has every bit of the int set, so ANDing it with any kind bit keeps
    /// that bit.
    /// </summary>
    public static class RTPS_RESERVED_PORT_MASK_ALL
    {
        public const int Value = -1;
    }

    /// <summary>
    /// 7 is 1 | 2 | 4, which is BUILTIN_UNICAST, BUILTIN_MULTICAST and USER_UNICAST. USER_MULTICAST
    /// (8) is left out, since 7 &amp; 8 is 0.
    /// </summary>
    public static class RTPS_RESERVED_PORT_MASK_DEFAULT
    {
        public const int Value = 7;
    }

    /// <summary>
    /// 0 has no bits set, so ANDing it with any kind yields 0.
    /// </summary>
    public static class RTPS_RESERVED_PORT_MASK_NONE
    {
        public const int Value = 0;
    }

    public static class RTPS_RESERVED_PORT_USER_MULTICAST
    {
        public const int Value = 8;
    }

    public static class RTPS_RESERVED_PORT_USER_UNICAST
    {
        public const int Value = 4;
    }

    /// <summary>
    /// Explicit values fix each member's int regardless of declaration order. NONE_REFILTER_QOS, at
    /// 0, is what default(RefilterQosPolicyKind) gives.
    /// </summary>
    public enum RefilterQosPolicyKind
    {
        NONE_REFILTER_QOS = 0,
        ALL_REFILTER_QOS = 1,
        ON_DEMAND_REFILTER_QOS = 2,
    }

    public static class RECEIVERPOOL_QOS_POLICY_NAME
    {
        public const string Value = "ReceiverPool";
    }

    public static class RELIABILITY_QOS_POLICY_ID
    {
        public const int Value = 11;
    }

    public static class RELIABILITY_QOS_POLICY_NAME
    {
        public const string Value = "Reliability";
    }

    /// <summary>
    /// 33554432 is 2^25 and the next class's 16777216 is 2^24, so these two status bits sit side by
    /// side without overlapping.
    /// </summary>
    public static class RELIABLE_READER_ACTIVITY_CHANGED_STATUS
    {
        public const ulong Value = 33554432UL;
    }

    public static class RELIABLE_WRITER_CACHE_CHANGED_STATUS
    {
        public const ulong Value = 16777216UL;
    }

    /// <summary>
    /// 4 is 2^2. Like every *_STATUS class here, it holds one bit that no other status shares.
    /// </summary>
    public static class REQUESTED_DEADLINE_MISSED_STATUS
    {
        public const ulong Value = 4UL;
    }

    public static class REQUESTED_INCOMPATIBLE_QOS_STATUS
    {
        public const ulong Value = 64UL;
    }

    public enum ReliabilityQosPolicyKind
    {
        BEST_EFFORT_RELIABILITY_QOS = 0,
        RELIABLE_RELIABILITY_QOS = 1,
    }

    /// <summary>
    /// PROTOCOL_ACKNOWLEDGEMENT_MODE is 0 and so the enum's default value, and the other three
    /// members follow as 1, 2 and 3.
    /// </summary>
    public enum ReliabilityQosPolicyAcknowledgmentModeKind
    {
        PROTOCOL_ACKNOWLEDGEMENT_MODE = 0,
        APPLICATION_AUTO_ACKNOWLEDGEMENT_MODE = 1,
        APPLICATION_ORDERED_ACKNOWLEDGEMENT_MODE = 2,
        APPLICATION_EXPLICIT_ACKNOWLEDGEMENT_MODE = 3,
    }

    public enum RemoteParticipantPurgeKind
    {
        LIVELINESS_BASED_REMOTE_PARTICIPANT_PURGE = 0,
        NO_REMOTE_PARTICIPANT_PURGE = 1,
    }

    /// <summary>
    /// OR-ing two status bits keeps both. For example, SAMPLE_LOST_STATUS | SAMPLE_REJECTED_STATUS
    /// is 128 | 256 = 384, and (384 &amp; 128) != 0 recovers this one.
    /// </summary>
    public static class SAMPLE_LOST_STATUS
    {
        public const ulong Value = 128UL;
    }

    public static class SAMPLE_REJECTED_STATUS
    {
        public const ulong Value = 256UL;
    }

    public static class SERVICE_QOS_POLICY_ID
    {
        public const int Value = 1025;
    }

    public static class SERVICE_QOS_POLICY_NAME
    {
        public const string Value = "Service";
    }

    public static class SUBSCRIBERPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1032;
    }

    public static class SUBSCRIBERPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "SubscriberProtocol";
    }

    public static class SUBSCRIPTION_MATCHED_STATUS
    {
        public const ulong Value = 16384UL;
    }

    public static class SYSTEMRESOURCELIMITS_QOS_POLICY_ID
    {
        public const int Value = 1014;
    }

    public static class SYSTEMRESOURCELIMITS_QOS_POLICY_NAME
    {
        public const string Value = "SystemResourceLimits";
    }

    /// <summary>
    /// Members run from 0 to 16 with no gaps, so an int v names a member exactly when 0 &lt;= v
    /// &lt;= 16. NOT_LOST, at 0, is the enum's default.
    /// </summary>
    public enum SampleLostStatusKind
    {
        NOT_LOST = 0,
        LOST_BY_WRITER = 1,
        LOST_BY_INSTANCES_LIMIT = 2,
        LOST_BY_REMOTE_WRITERS_PER_INSTANCE_LIMIT = 3,
        LOST_BY_INCOMPLETE_COHERENT_SET = 4,
        LOST_BY_LARGE_COHERENT_SET = 5,
        LOST_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT = 6,
        LOST_BY_VIRTUAL_WRITERS_LIMIT = 7,
        LOST_BY_REMOTE_WRITERS_PER_SAMPLE_LIMIT = 8,
        LOST_BY_AVAILABILITY_WAITING_TIME = 9,
        LOST_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT = 10,
        LOST_BY_OUT_OF_MEMORY = 11,
        LOST_BY_UNKNOWN_INSTANCE = 12,
        LOST_BY_DESERIALIZATION_FAILURE = 13,
        LOST_BY_DECODE_FAILURE = 14,
        LOST_BY_SAMPLES_PER_INSTANCE_LIMIT = 15,
        LOST_BY_SAMPLES_LIMIT = 16,
    }

    /// <summary>
    /// Members run from 0 to 10 with no gaps, and NOT_REJECTED at 0 is the default. The numbering
    /// differs from SampleLostStatusKind: the instances limit is 2 there but 1 here, so values
    /// cannot be cast between the two enums.
    /// </summary>
    public enum SampleRejectedStatusKind
    {
        NOT_REJECTED = 0,
        REJECTED_BY_INSTANCES_LIMIT = 1,
        REJECTED_BY_SAMPLES_LIMIT = 2,
        REJECTED_BY_SAMPLES_PER_INSTANCE_LIMIT = 3,
        REJECTED_BY_REMOTE_WRITERS_LIMIT = 4,
        REJECTED_BY_REMOTE_WRITERS_PER_INSTANCE_LIMIT = 5,
        REJECTED_BY_SAMPLES_PER_REMOTE_WRITER_LIMIT = 6,
        REJECTED_BY_VIRTUAL_WRITERS_LIMIT = 7,
        REJECTED_BY_REMOTE_WRITERS_PER_SAMPLE_LIMIT = 8,
        REJECTED_BY_REMOTE_WRITER_SAMPLES_PER_VIRTUAL_QUEUE_LIMIT = 9,
        REJECTED_BY_DECODE_FAILURE = 10,
    }

    public enum ServiceQosPolicyKind
    {
        NO_SERVICE_QOS = 0,
        PERSISTENCE_SERVICE_QOS = 1,
        QUEUING_SERVICE_QOS = 2,
        ROUTING_SERVICE_QOS = 3,
        RECORDING_SERVICE_QOS = 4,
        REPLAY_SERVICE_QOS = 5,
        DATABASE_INTEGRATION_SERVICE_QOS = 6,
        WEB_INTEGRATION_SERVICE_QOS = 7,
    }

    public static class TIMEBASEDFILTER_QOS_POLICY_ID
    {
        public const int Value = 9;
    }

    public static class TIMEBASEDFILTER_QOS_POLICY_NAME
    {
        public const string Value = "TimeBasedFilter";
    }

    /// <summary>
    /// 4294967295 is uint.MaxValue (2^32 - 1), the largest value of this field's type.
    /// TIME_INVALID_SEC pairs it with -1 as a signed int.
    /// </summary>
    public static class TIME_INVALID_NSEC
    {
        public const uint Value = 4294967295u;
    }

    public static class TIME_INVALID_SEC
    {
        public const int Value = -1;
    }

    public static class TOPICDATA_QOS_POLICY_ID
    {
        public const int Value = 18;
    }

    public static class TOPICDATA_QOS_POLICY_NAME
    {
        public const string Value = "TopicData";
    }

    public static class TOPICPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1033;
    }

    public static class TOPICPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "TopicProtocol";
    }

    public static class TOPICQUERYDISPATCH_QOS_POLICY_ID
    {
        public const int Value = 1038;
    }

    public static class TOPICQUERYDISPATCH_QOS_POLICY_NAME
    {
        public const string Value = "TopicQueryDispatch";
    }

    /// <summary>
    /// The TRANSPORTBUILTIN_* kinds are UDPv4 1, SHMEM 2, INTRA 4, UDPv6 8 and UDPv4_WAN 16, each a
    /// single bit.
    /// </summary>
    public static class TRANSPORTBUILTIN_INTRA
    {
        public const int Value = 4;
    }

    /// <summary>
    /// -1 sets every int bit, so it covers all five kinds and any higher bit as well.
    /// </summary>
    public static class TRANSPORTBUILTIN_MASK_ALL
    {
        public const int Value = -1;
    }

    /// <summary>
    /// 3 is UDPv4 | SHMEM (1 | 2). INTRA, UDPv6 and UDPv4_WAN are not included; for example, 3
    /// &amp; 4 is 0.
    /// </summary>
    public static class TRANSPORTBUILTIN_MASK_DEFAULT
    {
        public const int Value = 3;
    }

    public static class TRANSPORTBUILTIN_MASK_NONE
    {
        public const int Value = 0;
    }

    public static class TRANSPORTBUILTIN_QOS_POLICY_ID
    {
        public const int Value = 1018;
    }

    public static class TRANSPORTBUILTIN_QOS_POLICY_NAME
    {
        public const string Value = "TransportBuiltin";
    }

    public static class TRANSPORTBUILTIN_SHMEM
    {
        public const int Value = 2;
    }

    public static class TRANSPORTBUILTIN_UDPv4
    {
        public const int Value = 1;
    }

    public static class TRANSPORTBUILTIN_UDPv4_WAN
    {
        public const int Value = 16;
    }

    public static class TRANSPORTBUILTIN_UDPv6
    {
        public const int Value = 8;
    }

    public static class TRANSPORTENCAPSULATION_QOS_POLICY_ID
    {
        public const int Value = 1030;
    }

    public static class TRANSPORTENCAPSULATION_QOS_POLICY_NAME
    {
        public const string Value = "TransportEncapsulation";
    }

    public static class TRANSPORTMULTICAST_QOS_POLICY_ID
    {
        public const int Value = 1017;
    }

    public static class TRANSPORTMULTICAST_QOS_POLICY_NAME
    {
        public const string Value = "TransportMulticast";
    }

    public static class TRANSPORTPRIORITY_QOS_POLICY_ID
    {
        public const int Value = 20;
    }

    public static class TRANSPORTPRIORITY_QOS_POLICY_NAME
    {
        public const string Value = "TransportPriority";
    }

    public static class TRANSPORTSELECTION_QOS_POLICY_ID
    {
        public const int Value = 1015;
    }

    public static class TRANSPORTSELECTION_QOS_POLICY_NAME
    {
        public const string Value = "TransportSelection";
    }

    public static class TRANSPORTUNICAST_QOS_POLICY_ID
    {
        public const int Value = 1016;
    }

    public static class TRANSPORTUNICAST_QOS_POLICY_NAME
    {
        public const string Value = "TransportUnicast";
    }

    /// <summary>
    /// The limit here is 255, while STRING_MAX_LENGTH in renlarex.dds.monitoring is 256.
    /// </summary>
    public static class TRANSPORT_MULICAST_MAPPING_STRING_MAX_LENGTH
    {
        public const int Value = 255;
    }

    public static class TYPESUPPORT_QOS_POLICY_ID
    {
        public const int Value = 1019;
    }

    public static class TYPESUPPORT_QOS_POLICY_NAME
    {
        public const string Value = "TypeSupport";
    }

    public static class TYPE_CONSISTENCY_ENFORCEMENT_QOS_POLICY_ID
    {
        public const int Value = 24;
    }

    public static class TYPE_CONSISTENCY_ENFORCEMENT_QOS_POLICY_NAME
    {
        public const string Value = "TypeConsistencyEnforcement";
    }

    public enum ThreadBlockingKind
    {
        SEMAPHORE_BLOCKING_KIND = 0,
        SPIN_BLOCKING_KIND = 1,
    }

    public enum ThreadSettingsCpuRotationKind
    {
        THREAD_SETTINGS_CPU_NO_ROTATION = 0,
        THREAD_SETTINGS_CPU_RR_ROTATION = 1,
    }

    /// <summary>
    /// Apart from THREAD_SETTINGS_DEFAULT at 0, the members are separate bits (1, 2, 8, 16, 32), so
    /// combinations such as FLOATING_POINT | STDIO = 3 can be formed. The enum has no [Flags]
    /// attribute, so ToString() on such a combined value returns the number "3" rather than member
    /// names.
    /// </summary>
    public enum ThreadSettingsKind
    {
        THREAD_SETTINGS_DEFAULT = 0,
        THREAD_SETTINGS_FLOATING_POINT = 1,
        THREAD_SETTINGS_STDIO = 2,
        THREAD_SETTINGS_REALTIME_PRIORITY = 8,
        THREAD_SETTINGS_PRIORITY_ENFORCE = 16,
        THREAD_SETTINGS_CANCEL_ASYNCHRONOUS = 32,
    }

    /// <summary>
    /// AUTOMATIC_TRANSPORT_MULTICAST_QOS, at 0, is the value an unset field of this enum holds.
    /// </summary>
    public enum TransportMulticastQosPolicyKind
    {
        AUTOMATIC_TRANSPORT_MULTICAST_QOS = 0,
        UNICAST_ONLY_TRANSPORT_MULTICAST_QOS = 1,
    }

    /// <summary>
    /// DISALLOW_TYPE_COERCION, at 0, is this enum's default, and the other two members follow as 1
    /// and 2.
    /// </summary>
    public enum TypeConsistencyKind
    {
        DISALLOW_TYPE_COERCION = 0,
        ALLOW_TYPE_COERCION = 1,
        AUTO_TYPE_COERCION = 2,
    }

    public static class USERDATA_QOS_POLICY_ID
    {
        public const int Value = 1;
    }

    public static class USERDATA_QOS_POLICY_NAME
    {
        public const string Value = "UserData";
    }

    public static class USEROBJECT_QOS_POLICY_ID
    {
        public const int Value = 1013;
    }

    public static class USEROBJECT_QOS_POLICY_NAME
    {
        public const string Value = "UserObject";
    }

    public static class WIREPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1000;
    }

    public static class WIREPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "WireProtocol";
    }

    public static class WRITERDATALIFECYCLE_QOS_POLICY_ID
    {
        public const int Value = 16;
    }

    public static class WRITERDATALIFECYCLE_QOS_POLICY_NAME
    {
        public const string Value = "WriterDataLifecycle";
    }

    /// <summary>
    /// RTPS_AUTO_ID_FROM_IP, at 0, is the default value of this enum.
    /// </summary>
    public enum WireProtocolQosPolicyAutoKind
    {
        RTPS_AUTO_ID_FROM_IP = 0,
        RTPS_AUTO_ID_FROM_MAC = 1,
        RTPS_AUTO_ID_FROM_UUID = 2,
    }
}
