using System;
using System.Runtime.InteropServices;
using System.CodeDom;
using System.CodeDom.Compiler;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated {
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringDistributionSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringDistributionSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringDistributionSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringDistributionSettings_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringDistributionSettings self,
            in DDS_MonitoringDistributionSettings from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringDistributionSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringDistributionSettings left,
            in DDS_MonitoringDistributionSettings right);
        internal DDS_MonitoringDedicatedParticipantSettings dedicated_participant;
        internal System.IntPtr publisher_qos_profile_name;
        internal DDS_MonitoringEventDistributionSettings event_settings;
        internal DDS_MonitoringPeriodicDistributionSettings periodic_settings;
        internal DDS_MonitoringLoggingDistributionSettings logging_settings;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringEventDistributionSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringEventDistributionSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringEventDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringEventDistributionSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringEventDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringEventDistributionSettings_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringEventDistributionSettings self,
            in DDS_MonitoringEventDistributionSettings from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringEventDistributionSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringEventDistributionSettings left,
            in DDS_MonitoringEventDistributionSettings right);
        internal uint concurrency_level;
        internal System.IntPtr datawriter_qos_profile_name;
        internal DDS_ThreadSettings_t thread;
        internal DDS_Duration_t publication_period;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringLoggingDistributionSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringLoggingDistributionSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringLoggingDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringLoggingDistributionSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringLoggingDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringLoggingDistributionSettings_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringLoggingDistributionSettings self,
            in DDS_MonitoringLoggingDistributionSettings from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringLoggingDistributionSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringLoggingDistributionSettings left,
            in DDS_MonitoringLoggingDistributionSettings right);
        internal uint concurrency_level;
        internal uint max_historical_logs;
        internal System.IntPtr datawriter_qos_profile_name;
        internal DDS_ThreadSettings_t thread;
        internal DDS_Duration_t publication_period;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringLoggingForwardingSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringLoggingForwardingSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringLoggingForwardingSettings left,
            in DDS_MonitoringLoggingForwardingSettings right);
        internal NDDS_Config_SyslogVerbosity middleware_forwarding_level;
        internal NDDS_Config_SyslogVerbosity security_event_forwarding_level;
        internal NDDS_Config_SyslogVerbosity service_forwarding_level;
        internal NDDS_Config_SyslogVerbosity user_forwarding_level;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringMetricSelection
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringMetricSelection_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_MonitoringMetricSelection self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringMetricSelection_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringMetricSelection self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringMetricSelection_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(
            ref DDS_MonitoringMetricSelection self,
            in DDS_MonitoringMetricSelection from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringMetricSelection_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringMetricSelection left,
            in DDS_MonitoringMetricSelection right);
        internal System.IntPtr resource_selection;
        internal DDS_StringSeq enabled_metrics_selection;
        internal DDS_StringSeq disabled_metrics_selection;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringPeriodicDistributionSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringPeriodicDistributionSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringPeriodicDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringPeriodicDistributionSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringPeriodicDistributionSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringPeriodicDistributionSettings_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringPeriodicDistributionSettings self,
            in DDS_MonitoringPeriodicDistributionSettings from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringPeriodicDistributionSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringPeriodicDistributionSettings left,
            in DDS_MonitoringPeriodicDistributionSettings right);
        internal System.IntPtr datawriter_qos_profile_name;
        internal DDS_ThreadSettings_t thread;
        internal DDS_Duration_t polling_period;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringQosPolicy
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringQosPolicy self,
            in DDS_MonitoringQosPolicy from);
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean enable;
        internal System.IntPtr application_name;
        internal DDS_MonitoringDistributionSettings distribution_settings;
        internal DDS_MonitoringTelemetryData telemetry_data;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MonitoringTelemetryData
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringTelemetryData_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MonitoringTelemetryData self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringTelemetryData_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MonitoringTelemetryData self);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringTelemetryData_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MonitoringTelemetryData self,
            in DDS_MonitoringTelemetryData from);
        [DllImport("nddsc", EntryPoint = "DDS_MonitoringTelemetryData_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_MonitoringTelemetryData left,
            in DDS_MonitoringTelemetryData right);
        internal DDS_MonitoringMetricSelectionSeq metrics;
        internal DDS_MonitoringLoggingForwardingSettings logs;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_MultiChannelQosPolicy
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_MultiChannelQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_MultiChannelQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_MultiChannelQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_MultiChannelQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_MultiChannelQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_MultiChannelQosPolicy self,
            in DDS_MultiChannelQosPolicy from);
        internal DDS_ChannelSettingsSeq channels;
        internal System.IntPtr filter_name;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_ObservableDistributionKind : int
    {
        UNKNOWN_VALUE_DDS_OBSERVABLE_PERIODIC_DISTRIBUTION_KIND= 0,
        UNKNOWN_VALUE_DDS_OBSERVABLE_ON_CHANGE_DISTRIBUTION_KIND= 1,
        UNKNOWN_VALUE_DDS_OBSERVABLE_UNSPECIFIED_DISTRIBUTION_KIND= 2
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_OfferedDeadlineMissedStatus
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_OfferedDeadlineMissedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_OfferedDeadlineMissedStatus self);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedDeadlineMissedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(
            ref DDS_OfferedDeadlineMissedStatus self,
            in DDS_OfferedDeadlineMissedStatus source);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedDeadlineMissedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_OfferedDeadlineMissedStatus self);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedDeadlineMissedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_OfferedDeadlineMissedStatus left,
            in DDS_OfferedDeadlineMissedStatus right);
        internal int total_count;
        internal int total_count_change;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_InstanceHandle_t last_instance_handle;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_OfferedIncompatibleQosStatus
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_OfferedIncompatibleQosStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_OfferedIncompatibleQosStatus self);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedIncompatibleQosStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(
            ref DDS_OfferedIncompatibleQosStatus self,
            in DDS_OfferedIncompatibleQosStatus source);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedIncompatibleQosStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_OfferedIncompatibleQosStatus self);
        [DllImport("nddsc", EntryPoint = "DDS_OfferedIncompatibleQosStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_OfferedIncompatibleQosStatus left,
            in DDS_OfferedIncompatibleQosStatus right);
        internal int total_count;
        internal int total_count_change;
        internal DDS_QosPolicyId_t last_policy_id;
        internal DDS_QosPolicyCountSeq policies;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_OwnershipQosPolicy
    {
        internal DDS_OwnershipQosPolicyKind kind;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_OwnershipQosPolicyKind : int
    {
        DDS_SHARED_OWNERSHIP_QOS= 0,
        DDS_EXCLUSIVE_OWNERSHIP_QOS= 1
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_OwnershipStrengthQosPolicy
    {
        internal int value;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantBuiltinTopicData
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_ParticipantBuiltinTopicData_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_ParticipantBuiltinTopicData self);
        [DllImport("nddsc", EntryPoint = "DDS_ParticipantBuiltinTopicData_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_ParticipantBuiltinTopicData self);
        [DllImport("nddsc", EntryPoint = "DDS_ParticipantBuiltinTopicData_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(
            ref DDS_ParticipantBuiltinTopicData self,
            in DDS_ParticipantBuiltinTopicData from);
        [DllImport("nddsc", EntryPoint = "DDS_ParticipantBuiltinTopicData_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_ParticipantBuiltinTopicData left,
            in DDS_ParticipantBuiltinTopicData right);
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t key;
        internal DDS_UserDataQosPolicy user_data;
        internal DDS_PropertyQosPolicy property;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_ProtocolVersion_t rtps_protocol_version;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_VendorId_t rtps_vendor_id;
        internal uint dds_builtin_endpoints;
        internal DDS_LocatorSeq metatraffic_unicast_locators;
        internal DDS_LocatorSeq metatraffic_multicast_locators;
        internal DDS_LocatorSeq default_unicast_locators;
        internal DDS_Duration_t lease_duration;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_ProductVersion_t product_version;
        internal DDS_EntityNameQosPolicy participant_name;
        internal int domain_id;
        internal DDS_TransportInfoSeq transport_info;
        internal DDS_Duration_t reachability_lease_duration;
        internal DDS_PartitionQosPolicy partition;
        internal DDS_ParticipantTrustProtectionInfo trust_protection_info;
        internal DDS_ParticipantTrustAlgorithmInfo trust_algorithm_info;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean partial_configuration;
        internal uint vendor_builtin_endpoints;
        internal DDS_ServiceQosPolicy service;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantTrustAlgorithmInfo
    {
        internal DDS_ParticipantTrustSignatureAlgorithmInfo signature;
        internal DDS_ParticipantTrustKeyEstablishmentAlgorithmInfo key_establishment;
        internal DDS_ParticipantTrustInterceptorAlgorithmInfo interceptor;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantTrustInterceptorAlgorithmInfo
    {
        internal uint supported_mask;
        internal uint builtin_endpoints_required_mask;
        internal uint builtin_kx_endpoints_required_mask;
        internal uint user_endpoints_default_required_mask;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantTrustKeyEstablishmentAlgorithmInfo
    {
        internal DDS_TrustAlgorithmRequirements shared_secret;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantTrustProtectionInfo
    {
        internal uint bitmask;
        internal uint plugin_bitmask;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ParticipantTrustSignatureAlgorithmInfo
    {
        internal DDS_TrustAlgorithmRequirements trust_chain;
        internal DDS_TrustAlgorithmRequirements message_auth;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_PartitionQosPolicy
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_PartitionQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_PartitionQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_PartitionQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_PartitionQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_PartitionQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_PartitionQosPolicy self,
            in DDS_PartitionQosPolicy from);
        [DllImport("nddsc", EntryPoint = "DDS_PartitionQosPolicy_to_presentation_policy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_presentation_policy(
            in DDS_PartitionQosPolicy self,
            ref PRESPartitionQosPolicy dst);
        internal DDS_StringSeq name;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_PersistentJournalKind : int
    {
        DDS_DELETE_PERSISTENT_JOURNAL= 0,
        DDS_TRUNCATE_PERSISTENT_JOURNAL= 1,
        DDS_PERSIST_PERSISTENT_JOURNAL= 2,
        DDS_MEMORY_PERSISTENT_JOURNAL= 3,
        DDS_WAL_PERSISTENT_JOURNAL= 4,
        DDS_OFF_PERSISTENT_JOURNAL= 5
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_PersistentStorageSettings
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_PersistentStorageSettings_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_PersistentStorageSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_PersistentStorageSettings_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_PersistentStorageSettings self);
        [DllImport("nddsc", EntryPoint = "DDS_PersistentStorageSettings_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_PersistentStorageSettings self,
            in DDS_PersistentStorageSettings from);
        [DllImport("nddsc", EntryPoint = "DDS_PersistentStorageSettings_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(
            in DDS_PersistentStorageSettings left,
            in DDS_PersistentStorageSettings right);
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean enable;
        internal System.IntPtr file_name;
        internal System.IntPtr trace_file_name;
        internal DDS_PersistentJournalKind journal_kind;
        internal DDS_PersistentSynchronizationKind synchronization_kind;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean vacuum;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean restore;
        internal DDS_AllocationSettings_t writer_instance_cache_allocation;
        internal DDS_AllocationSettings_t writer_sample_cache_allocation;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean writer_memory_state;
        internal uint reader_checkpoint_frequency;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_PersistentSynchronizationKind : int
    {
        DDS_NORMAL_PERSISTENT_SYNCHRONIZATION= 0,
        DDS_FULL_PERSISTENT_SYNCHRONIZATION= 1,
        DDS_OFF_PERSISTENT_SYNCHRONIZATION= 2
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_PresentationQosPolicy
    {
        internal DDS_PresentationQosPolicyAccessScopeKind access_scope;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean coherent_access;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ordered_access;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean drop_incomplete_coherent_set;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_PresentationQosPolicyAccessScopeKind : int
    {
        DDS_INSTANCE_PRESENTATION_QOS= 0,
        DDS_TOPIC_PRESENTATION_QOS= 1,
        DDS_GROUP_PRESENTATION_QOS= 2,
        DDS_HIGHEST_OFFERED_PRESENTATION_QOS= 3
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_PrintFormatKind : int
    {
        DDS_DEFAULT_PRINT_FORMAT= 0,
        DDS_XML_PRINT_FORMAT= 1,
        DDS_JSON_PRINT_FORMAT= 2
    }

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_PrintFormatProperty
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_PrintFormatProperty_to_print_format", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_print_format(
            in DDS_PrintFormatProperty self,
            IntPtr printFormat);
        internal DDS_PrintFormatKind kind;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean pretty_print;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean enum_as_int;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean include_root_elements;
    };

    [GeneratedCode("connextdds", "7.3.0.8")]
    internal struct DDS_ProfileQosPolicy
    {
        
        [DllImport("nddsc", EntryPoint = "DDS_ProfileQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_ProfileQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_ProfileQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_ProfileQosPolicy self);
        [DllImport("nddsc", EntryPoint = "DDS_ProfileQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(
            ref DDS_ProfileQosPolicy self,
            in DDS_ProfileQosPolicy from);
        internal DDS_StringSeq string_profile;
        internal DDS_StringSeq url_profile;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ignore_user_profile;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ignore_environment_profile;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ignore_resource_profile;
        internal DDS_StringSeq string_profile_dtd;
        internal Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean ignore_is_default_qos_attribute;
    };

}
