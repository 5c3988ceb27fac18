using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterQos
{
    public DDS_DurabilityQosPolicy durability;
    public DDS_DurabilityServiceQosPolicy durability_service;
    public DDS_DeadlineQosPolicy deadline;
    public DDS_LatencyBudgetQosPolicy latency_budget;
    public DDS_LivelinessQosPolicy liveliness;
    public DDS_ReliabilityQosPolicy reliability;
    public DDS_DestinationOrderQosPolicy destination_order;
    public DDS_HistoryQosPolicy history;
    public DDS_ResourceLimitsQosPolicy resource_limits;
    public DDS_TransportPriorityQosPolicy transport_priority;
    public DDS_LifespanQosPolicy lifespan;
    public DDS_UserDataQosPolicy user_data;
    public DDS_OwnershipQosPolicy ownership;
    public DDS_OwnershipStrengthQosPolicy ownership_strength;
    public DDS_WriterDataLifecycleQosPolicy writer_data_lifecycle;
    public DDS_DataRepresentationQosPolicy representation;
    public DDS_DataTags data_tags;
    public DDS_DataWriterResourceLimitsQosPolicy writer_resource_limits;
    public DDS_DataWriterProtocolQosPolicy protocol;
    public DDS_TransportSelectionQosPolicy transport_selection;
    public DDS_TransportUnicastQosPolicy unicast;
    public DDS_TransportEncapsulationQosPolicy encapsulation;
    public DDS_PublishModeQosPolicy publish_mode;
    public DDS_PropertyQosPolicy property;
    public DDS_ServiceQosPolicy service;
    public DDS_BatchQosPolicy batch;
    public DDS_MultiChannelQosPolicy multi_channel;
    public DDS_AvailabilityQosPolicy availability;
    public DDS_EntityNameQosPolicy publication_name;
    public DDS_TopicQueryDispatchQosPolicy topic_query_dispatch;
    public DDS_DataWriterTransferModeQosPolicy transfer_mode;
    public DDS_TypeSupportQosPolicy type_support;

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_equals", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean
    equals([In] in DDS_DataWriterQos self, [In] in DDS_DataWriterQos other);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_print", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    print([In] in DDS_DataWriterQos self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_to_string", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    to_string([In] in DDS_DataWriterQos self, System.IntPtr @string, System.IntPtr string_size);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_to_string_w_params", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    to_string_w_params([In] in DDS_DataWriterQos self, System.IntPtr @string, System.IntPtr string_size, [In] in DDS_DataWriterQos @base, [In] in DDS_QosPrintFormat format);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_initialize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    initialize([Out] out DDS_DataWriterQos self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_finalize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    finalize(ref DDS_DataWriterQos self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_copy", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    copy(ref DDS_DataWriterQos self, [In] in DDS_DataWriterQos source);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_copy_from_topic_qosI", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    copy_from_topic_qosI(ref DDS_DataWriterQos self, [In] in DDS_TopicQos topic_qos);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterQos_get_print_all_sentinelI", CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr 
    get_print_all_sentinelI();

}
}
