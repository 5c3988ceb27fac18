using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_DataReaderProtocolQosPolicy
{
    internal DDS_GUID_t virtual_guid;
    internal uint rtps_object_id;
    internal DDS_Boolean expects_inline_qos;
    internal DDS_Boolean disable_positive_acks;
    internal DDS_Boolean propagate_dispose_of_unregistered_instances;
    internal DDS_Boolean propagate_unregister_of_disposed_instances;
    internal DDS_RtpsReliableReaderProtocol_t rtps_reliable_reader;
    internal DDS_Boolean vendor_specific_entity;
    internal DDS_Boolean meta_entity;
}
}

#pragma warning restore 1591
