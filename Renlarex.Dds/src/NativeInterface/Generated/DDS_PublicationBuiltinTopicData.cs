using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublicationBuiltinTopicData {
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t key;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t participant_key;
    internal global::System.IntPtr topic_name;
    internal global::System.IntPtr type_name;
    internal int max_sample_serialized_size;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityQosPolicy durability;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityServiceQosPolicy durability_service;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DeadlineQosPolicy deadline;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_LatencyBudgetQosPolicy latency_budget;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_LivelinessQosPolicy liveliness;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicy reliability;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_LifespanQosPolicy lifespan;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_UserDataQosPolicy user_data;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_OwnershipQosPolicy ownership;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_OwnershipStrengthQosPolicy ownership_strength;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DestinationOrderQosPolicy destination_order;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PresentationQosPolicy presentation;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PartitionQosPolicy partition;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_TopicDataQosPolicy topic_data;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_GroupDataQosPolicy group_data;
    internal global::System.IntPtr type;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DataRepresentationQosPolicy representation;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DataTags data_tags;
    internal global::System.IntPtr type_code;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_BuiltinTopicKey_t publisher_key;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicy property;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_LocatorSeq unicast_locators;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_GUID_t virtual_guid;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ServiceQosPolicy service;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_ProtocolVersion_t rtps_protocol_version;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_VendorId_t rtps_vendor_id;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_ProductVersion_t product_version;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_LocatorFilterQosPolicy locator_filter;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean disable_positive_acks;
    internal int send_queue_size;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean is_incompatible;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy publication_name;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointTrustProtectionInfo trust_protection_info;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_EndpointTrustAlgorithmInfo trust_algorithm_info;

    [DllImport("nddsc", EntryPoint = "DDS_PublicationBuiltinTopicData_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationBuiltinTopicData self);

    [DllImport("nddsc", EntryPoint = "DDS_PublicationBuiltinTopicData_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationBuiltinTopicData self);

    [DllImport("nddsc", EntryPoint = "DDS_PublicationBuiltinTopicData_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationBuiltinTopicData self, in DDS_PublicationBuiltinTopicData from);
}

}
