using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublisherQos {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PresentationQosPolicy presentation;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PartitionQosPolicy partition;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_GroupDataQosPolicy group_data;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_EntityFactoryQosPolicy entity_factory;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_AsynchronousPublisherQosPolicy asynchronous_publisher;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ExclusiveAreaQosPolicy exclusive_area;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherProtocolQosPolicy protocol;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_EntityNameQosPolicy publisher_name;

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_equals"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_PublisherQos self, in DDS_PublisherQos other);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_print"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t print(in DDS_PublisherQos self);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_to_string"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t to_string(in DDS_PublisherQos self, global::System.IntPtr @string, global::System.IntPtr string_size);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_to_string_w_params"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t to_string_w_params(in DDS_PublisherQos self, global::System.IntPtr @string, global::System.IntPtr string_size, in DDS_PublisherQos @base, in DDS_QosPrintFormat format);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherQos self);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherQos self);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublisherQos self, in DDS_PublisherQos source);

    [DllImport("nddsc", EntryPoint = "DDS_PublisherQos_get_print_all_sentinelI"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::System.IntPtr get_print_all_sentinelI();

}
}
