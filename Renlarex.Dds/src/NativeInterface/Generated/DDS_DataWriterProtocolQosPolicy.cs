using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterProtocolQosPolicy
{
    public DDS_GUID_t virtual_guid;
    public uint rtps_object_id;
    public DDS_Boolean push_on_write;
    public DDS_Boolean disable_positive_acks;
    public DDS_Boolean disable_inline_keyhash;
    public DDS_Boolean serialize_key_with_dispose;
    public DDS_Boolean propagate_app_ack_with_no_response;
    public DDS_RtpsReliableWriterProtocol_t rtps_reliable_writer;
    public DDS_SequenceNumber_t initial_virtual_sequence_number;
    public DDS_Boolean vendor_specific_entity;
    public DDS_Boolean meta_entity;
}
}
