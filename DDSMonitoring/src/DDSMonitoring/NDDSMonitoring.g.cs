namespace DDSMonitoring
{
    public enum CdrPaddingKind
    {
        ZERO_CDR_PADDING = 0,
        NOT_SET_CDR_PADDING = 1,
        AUTO_CDR_PADDING = 2
    }
    public enum DataReaderInstanceRemovalKind
    {
        NO_INSTANCE_REMOVAL = 0,
        EMPTY_INSTANCE_REMOVAL = 1,
        FULLY_PROCESSED_INSTANCE_REMOVAL = 2,
        ANY_INSTANCE_REMOVAL = 3
    }
    public enum DataWriterResourceLimitsInstanceReplacementKind
    {
        UNREGISTERED_INSTANCE_REPLACEMENT = 0,
        ALIVE_INSTANCE_REPLACEMENT = 1,
        DISPOSED_INSTANCE_REPLACEMENT = 2,
        ALIVE_THEN_DISPOSED_INSTANCE_REPLACEMENT = 3,
        DISPOSED_THEN_ALIVE_INSTANCE_REPLACEMENT = 4,
        ALIVE_OR_DISPOSED_INSTANCE_REPLACEMENT = 5
    }
    public enum DestinationOrderQosPolicyKind
    {
        BY_RECEPTION_TIMESTAMP_DESTINATIONORDER_QOS = 0,
        BY_SOURCE_TIMESTAMP_DESTINATIONORDER_QOS = 1
    }
    public enum DestinationOrderQosPolicyScopeKind
    {
        INSTANCE_SCOPE_DESTINATIONORDER_QOS = 0,
        TOPIC_SCOPE_DESTINATIONORDER_QOS = 1
    }
    public enum DiscoveryPluginPromiscuityKind
    {
        DISCOVERYPLUGIN_DISCOVER_MATCHING_REMOTE_ENTITIES_PROMISCUITY = 1,
        DISCOVERYPLUGIN_DISCOVER_ALL_REMOTE_ENTITIES_PROMISCUITY = 65535
    }
    public enum DomainParticipantResourceLimitsIgnoredEntityReplacementKind
    {
        NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT = 0,
        NOT_ALIVE_FIRST_IGNORED_ENTITY_REPLACEMENT = 1
    }
    public enum DurabilityQosPolicyKind
    {
        VOLATILE_DURABILITY_QOS = 0,
        TRANSIENT_LOCAL_DURABILITY_QOS = 1,
        TRANSIENT_DURABILITY_QOS = 2,
        PERSISTENT_DURABILITY_QOS = 3
    }
    public static class ASYNCHRONOUSPUBLISHER_QOS_POLICY_ID
    {
        public const int Value = 1022;
    }
    public static class ASYNCHRONOUSPUBLISHER_QOS_POLICY_NAME
    {
        public const string Value = "AsynchronousPublisher";
    }
    public static class ANY_INSTANCE_STATE
    {
        public const uint Value = 65535U;
    }
    public static class ANY_SAMPLE_STATE
    {
        public const uint Value = 65535U;
    }
    public static class ANY_VIEW_STATE
    {
        public const uint Value = 65535U;
    }
    public static class AUTO_MAX_TOTAL_INSTANCES
    {
        public const int Value = 0;
    }
    public static class BATCH_QOS_POLICY_ID
    {
        public const int Value = 1026;
    }
    public static class BATCH_QOS_POLICY_NAME
    {
        public const string Value = "Batch";
    }
    public static class BUILTIN_TOPIC_DATA_STRING_MAX_LENGTH
    {
        public const int Value = 255;
    }
    public static class COMPRESSION_ID_LZ4
    {
        public const uint Value = 4U;
    }
    public static class COMPRESSION_ID_MASK_DEFAULT
    {
        public const uint Value = 0U;
    }
    public static class COMPRESSION_ID_MASK_ALL
    {
        public const uint Value = 7U;
    }
    public static class COMPRESSION_ID_MASK_NONE
    {
        public const uint Value = 0U;
    }
    public static class COMPRESSION_ID_ZLIB
    {
        public const uint Value = 1U;
    }
    public static class COMPRESSION_ID_BZIP2
    {
        public const uint Value = 2U;
    }
    public static class DATABASE_QOS_POLICY_ID
    {
        public const int Value = 1009;
    }
    public static class DATABASE_QOS_POLICY_NAME
    {
        public const string Value = "Database";
    }
    public static class DATAREADERPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1005;
    }
    public static class DATAREADERPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "DataReaderProtocol";
    }
    public static class DATAREADERRESOURCELIMITS_QOS_POLICY_ID
    {
        public const int Value = 1003;
    }
    public static class DATAREADERRESOURCELIMITS_QOS_POLICY_NAME
    {
        public const string Value = "DataReaderResourceLimits";
    }
    public static class DATATAG_QOS_POLICY_ID
    {
        public const int Value = 25;
    }
    public static class DATATAG_QOS_POLICY_NAME
    {
        public const string Value = "DataTag";
    }
    public static class DATAWRITERPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1006;
    }
    public static class DATAWRITERPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "DataWriterProtocol";
    }
    public static class DATAWRITERRESOURCELIMITS_QOS_POLICY_ID
    {
        public const int Value = 1004;
    }
    public static class DATAWRITERRESOURCELIMITS_QOS_POLICY_NAME
    {
        public const string Value = "DataWriterResourceLimits";
    }
    public static class DATAWRITERTRANSFERMODE_QOS_POLICY_ID
    {
        public const int Value = 1039;
    }
    public static class DATAWRITERTRANSFERMODE_QOS_POLICY_NAME
    {
        public const string Value = "DataWriterTransferMode";
    }
    public static class DATA_AVAILABLE_STATUS
    {
        public const ulong Value = 1024UL;
    }
    public static class DATA_ON_READERS_STATUS
    {
        public const ulong Value = 512UL;
    }
    public static class DATA_READER_CACHE_STATUS
    {
        public const ulong Value = 268435456UL;
    }
    public static class DATA_READER_PROTOCOL_STATUS
    {
        public const ulong Value = 536870912UL;
    }
    public static class DATA_REPRESENTATION_QOS_POLICY
    {
        public const int Value = 23;
    }
    public static class DATA_REPRESENTATION_QOS_POLICY_NAME
    {
        public const string Value = "DataRepresentation";
    }
    public static class DATA_TAG_LIST_MAX_LENGTH
    {
        public const int Value = 64;
    }
    public static class DATA_WRITER_APPLICATION_ACKNOWLEDGEMENT_STATUS
    {
        public const ulong Value = 4194304UL;
    }
    public static class DATA_WRITER_CACHE_STATUS
    {
        public const ulong Value = 67108864UL;
    }
    public static class DATA_WRITER_DATA_REQUEST_STATUS
    {
        public const ulong Value = 1UL;
    }
    public static class DATA_WRITER_DATA_RETURN_STATUS
    {
        public const ulong Value = 2UL;
    }
    public static class DATA_WRITER_DESTINATION_UNREACHABLE_STATUS
    {
        public const ulong Value = 1073741824UL;
    }
    public static class DATA_WRITER_INSTANCE_REPLACED_STATUS
    {
        public const ulong Value = 8388608UL;
    }
    public static class DATA_WRITER_PROTOCOL_STATUS
    {
        public const ulong Value = 134217728UL;
    }
    public static class DATA_WRITER_SAMPLE_REMOVED_STATUS
    {
        public const ulong Value = 2147483648UL;
    }
    public static class DDS_TRANSPORTMULTICASTMAPPING_QOS_POLICY_NAME
    {
        public const string Value = "TransportMulticastMapping";
    }
    public static class DEADLINE_QOS_POLICY_ID
    {
        public const int Value = 4;
    }
    public static class DEADLINE_QOS_POLICY_NAME
    {
        public const string Value = "Deadline";
    }
    public static class DESTINATIONORDER_QOS_POLICY_ID
    {
        public const int Value = 12;
    }
    public static class DESTINATIONORDER_QOS_POLICY_NAME
    {
        public const string Value = "DestinationOrder";
    }
    public static class DISCOVERY_QOS_POLICY_ID
    {
        public const int Value = 1001;
    }
    public static class DISCOVERY_QOS_POLICY_NAME
    {
        public const string Value = "Discovery";
    }
    public static class DISCOVERYCONFIG_QOS_POLICY_ID
    {
        public const int Value = 1011;
    }
    public static class DISCOVERYCONFIG_QOS_POLICY_NAME
    {
        public const string Value = "DiscoveryConfig";
    }
    public static class DISCOVERYCONFIG_BUILTIN_PLUGIN_MASK_ALL
    {
        public const int Value = 61439;
    }
    public static class DISCOVERYCONFIG_BUILTIN_PLUGIN_MASK_DEFAULT
    {
        public const int Value = 3;
    }
    public static class DISCOVERYCONFIG_BUILTIN_PLUGIN_MASK_NONE
    {
        public const int Value = 0;
    }
    public static class DISCOVERYCONFIG_BUILTIN_EDS
    {
        public const int Value = 4;
    }
    public static class DISCOVERYCONFIG_BUILTIN_SDP
    {
        public const int Value = 3;
    }
    public static class DISCOVERYCONFIG_BUILTIN_SEDP
    {
        public const int Value = 2;
    }
    public static class DISCOVERYCONFIG_BUILTIN_SPDP
    {
        public const int Value = 1;
    }
    public static class DOMAINPARTICIPANTPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1034;
    }
    public static class DOMAINPARTICIPANTPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "DomainParticipantProtocol";
    }
    public static class DOMAINPARTICIPANTRESOURCELIMITS_QOS_POLICY_ID
    {
        public const int Value = 1007;
    }
    public static class DOMAINPARTICIPANTRESOURCELIMITS_QOS_POLICY_NAME
    {
        public const string Value = "DomainParticipantResourceLimits";
    }
    public static class DURABILITYSERVICE_POLICY_NAME
    {
        public const string Value = "DurabilityService";
    }
    public static class DURABILITYSERVICE_QOS_POLICY_ID
    {
        public const int Value = 22;
    }
    public static class DURABILITY_QOS_POLICY_ID
    {
        public const int Value = 2;
    }
    public static class DURABILITY_QOS_POLICY_NAME
    {
        public const string Value = "Durability";
    }
    public static class DURATION_INFINITE_NSEC
    {
        public const uint Value = 2147483647U;
    }
    public static class DURATION_INFINITE_SEC
    {
        public const int Value = 2147483647;
    }
    public static class DURATION_ZERO_NSEC
    {
        public const uint Value = 0U;
    }
    public static class DURATION_ZERO_SEC
    {
        public const int Value = 0;
    }
    public static class ENTITYFACTORY_QOS_POLICY_ID
    {
        public const int Value = 15;
    }
    public static class ENTITYFACTORY_QOS_POLICY_NAME
    {
        public const string Value = "EntityFactory";
    }
    public static class ENTITYNAME_QOS_POLICY_ID
    {
        public const int Value = 1023;
    }
    public static class ENTITYNAME_QOS_POLICY_NAME
    {
        public const string Value = "EntityName";
    }
    public static class EVENT_QOS_POLICY_ID
    {
        public const int Value = 1008;
    }
    public static class EVENT_QOS_POLICY_NAME
    {
        public const string Value = "Event";
    }
    public static class EXCLUSIVEAREA_QOS_POLICY_ID
    {
        public const int Value = 1012;
    }
    public static class EXCLUSIVEAREA_QOS_POLICY_NAME
    {
        public const string Value = "ExclusiveArea";
    }
    public static class GROUPDATA_QOS_POLICY_ID
    {
        public const int Value = 19;
    }
    public static class GROUPDATA_QOS_POLICY_NAME
    {
        public const string Value = "GroupData";
    }
    public static class HISTORY_QOS_POLICY_ID
    {
        public const int Value = 13;
    }
    public static class HISTORY_QOS_POLICY_NAME
    {
        public const string Value = "History";
    }
    public enum HistoryQosPolicyKind
    {
        KEEP_LAST_HISTORY_QOS = 0,
        KEEP_ALL_HISTORY_QOS = 1
    }
    public static class INCONSISTENT_TOPIC_STATUS
    {
        public const ulong Value = 1UL;
    }
    public static class INVALID_QOS_POLICY_ID
    {
        public const int Value = 0;
    }
    public static class LATENCYBUDGET_QOS_POLICY_ID
    {
        public const int Value = 5;
    }
    public static class LATENCYBUDGET_QOS_POLICY_NAME
    {
        public const string Value = "LatencyBudget";
    }
    public static class LENGTH_UNLIMITED
    {
        public const int Value = -1;
    }
    public static class LIFESPAN_QOS_POLICY_ID
    {
        public const int Value = 21;
    }
    public static class LIFESPAN_QOS_POLICY_NAME
    {
        public const string Value = "Lifespan";
    }
    public static class LIVELINESS_CHANGED_STATUS
    {
        public const ulong Value = 4096UL;
    }
    public static class LIVELINESS_LOST_STATUS
    {
        public const ulong Value = 2048UL;
    }
    public static class LIVELINESS_QOS_POLICY_ID
    {
        public const int Value = 8;
    }
    public static class LIVELINESS_QOS_POLICY_NAME
    {
        public const string Value = "Liveliness";
    }
    public static class LOCATORFILTER_QOS_POLICY_ID
    {
        public const int Value = 1028;
    }
    public static class LOCATORFILTER_QOS_POLICY_NAME
    {
        public const string Value = "LocatorFilter";
    }
    public static class LOCATOR_ADDRESS_LENGTH_MAX
    {
        public const int Value = 16;
    }
    public enum LivelinessQosPolicyKind
    {
        AUTOMATIC_LIVELINESS_QOS = 0,
        MANUAL_BY_PARTICIPANT_LIVELINESS_QOS = 1,
        MANUAL_BY_TOPIC_LIVELINESS_QOS = 2
    }
    public static class MULTICHANNEL_QOS_POLICY_ID
    {
        public const int Value = 1029;
    }
    public static class MULTICHANNEL_QOS_POLICY_NAME
    {
        public const string Value = "MultiChannel";
    }
    public static class NEW_VIEW_STATE
    {
        public const uint Value = 1U;
    }
    public static class NOT_READ_SAMPLE_STATE
    {
        public const uint Value = 2U;
    }
    public static class NOT_NEW_VIEW_STATE
    {
        public const uint Value = 2U;
    }
    public static class ALIVE_INSTANCE_STATE
    {
        public const uint Value = 1U;
    }
    public static class NOT_ALIVE_DISPOSED_INSTANCE_STATE
    {
        public const uint Value = 2U;
    }
    public static class NOT_ALIVE_INSTANCE_STATE
    {
        public const uint Value = 6U;
    }
    public static class NOT_ALIVE_NO_WRITERS_INSTANCE_STATE
    {
        public const uint Value = 4U;
    }
    public static class OFFERED_DEADLINE_MISSED_STATUS
    {
        public const ulong Value = 2UL;
    }
    public static class OFFERED_INCOMPATIBLE_QOS_STATUS
    {
        public const ulong Value = 32UL;
    }
    public static class OWNERSHIPSTRENGTH_QOS_POLICY_ID
    {
        public const int Value = 7;
    }
    public static class OWNERSHIPSTRENGTH_QOS_POLICY_NAME
    {
        public const string Value = "OwnershipStrength";
    }
    public static class OWNERSHIP_QOS_POLICY_ID
    {
        public const int Value = 6;
    }
    public static class OWNERSHIP_QOS_POLICY_NAME
    {
        public const string Value = "Ownership";
    }
    public enum OwnershipQosPolicyKind
    {
        SHARED_OWNERSHIP_QOS = 0,
        EXCLUSIVE_OWNERSHIP_QOS = 1
    }
    public static class PARTITION_QOS_POLICY_ID
    {
        public const int Value = 10;
    }
    public static class PARTITION_QOS_POLICY_NAME
    {
        public const string Value = "Partition";
    }
    public static class PRESENTATION_QOS_POLICY_ID
    {
        public const int Value = 3;
    }
    public static class PRESENTATION_QOS_POLICY_NAME
    {
        public const string Value = "Presentation";
    }
    public enum PresentationQosPolicyAccessScopeKind
    {
        INSTANCE_PRESENTATION_QOS = 0,
        TOPIC_PRESENTATION_QOS = 1,
        GROUP_PRESENTATION_QOS = 2,
        HIGHEST_OFFERED_PRESENTATION_QOS = 3
    }
    public static class PROFILE_QOS_POLICY_ID
    {
        public const int Value = 1027;
    }
    public static class PROFILE_QOS_POLICY_NAME
    {
        public const string Value = "Profile";
    }
    public static class PROPERTY_QOS_POLICY_ID
    {
        public const int Value = 1020;
    }
    public static class PROPERTY_QOS_POLICY_NAME
    {
        public const string Value = "Property";
    }
    public static class PROPERTY_LIST_MAX_LENGTH
    {
        public const int Value = 64;
    }
    public static class PUBLICATION_MATCHED_STATUS
    {
        public const ulong Value = 8192UL;
    }
    public static class PUBLISHERPROTOCOL_QOS_POLICY_ID
    {
        public const int Value = 1031;
    }
    public static class PUBLISHERPROTOCOL_QOS_POLICY_NAME
    {
        public const string Value = "PublisherProtocol";
    }
    public static class PUBLISHMODE_QOS_POLICY_ID
    {
        public const int Value = 1021;
    }
    public static class PUBLISHMODE_QOS_POLICY_NAME
    {
        public const string Value = "PublishMode";
    }
    public enum PublishModeQosPolicyKind
    {
        SYNCHRONOUS_PUBLISH_MODE_QOS = 0,
        ASYNCHRONOUS_PUBLISH_MODE_QOS = 1
    }
    public static class READERDATALIFECYCLE_QOS_POLICY_ID
    {
        public const int Value = 17;
    }
    public static class READERDATALIFECYCLE_QOS_POLICY_NAME
    {
        public const string Value = "ReaderDataLifecycle";
    }
    public static class READ_SAMPLE_STATE
    {
        public const uint Value = 1U;
    }
    public static class RECEIVERPOOL_QOS_POLICY_ID
    {
        public const int Value = 1010;
    }
}
