using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_DataReaderProtocolStatus
{
    internal long received_sample_count;
    internal long received_sample_count_change;
    internal long received_sample_bytes;
    internal long received_sample_bytes_change;
    internal long duplicate_sample_count;
    internal long duplicate_sample_count_change;
    internal long duplicate_sample_bytes;
    internal long duplicate_sample_bytes_change;
    internal long filtered_sample_count;
    internal long filtered_sample_count_change;
    internal long filtered_sample_bytes;
    internal long filtered_sample_bytes_change;
    internal long received_heartbeat_count;
    internal long received_heartbeat_count_change;
    internal long received_heartbeat_bytes;
    internal long received_heartbeat_bytes_change;
    internal long sent_ack_count;
    internal long sent_ack_count_change;
    internal long sent_ack_bytes;
    internal long sent_ack_bytes_change;
    internal long sent_nack_count;
    internal long sent_nack_count_change;
    internal long sent_nack_bytes;
    internal long sent_nack_bytes_change;
    internal long received_gap_count;
    internal long received_gap_count_change;
    internal long received_gap_bytes;
    internal long received_gap_bytes_change;
    internal long rejected_sample_count;
    internal long rejected_sample_count_change;
    internal DDS_SequenceNumber_t first_available_sample_sequence_number;
    internal DDS_SequenceNumber_t last_available_sample_sequence_number;
    internal DDS_SequenceNumber_t last_committed_sample_sequence_number;
    internal int uncommitted_sample_count;
    internal long out_of_range_rejected_sample_count;
    internal long received_fragment_count;
    internal long dropped_fragment_count;
    internal long reassembled_sample_count;
    internal long sent_nack_fragment_count;
    internal long sent_nack_fragment_bytes;

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderProtocolStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t initialize(out DDS_DataReaderProtocolStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderProtocolStatus_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t copy(
        ref DDS_DataReaderProtocolStatus self,
        in DDS_DataReaderProtocolStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderProtocolStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_ReturnCode_t finalize(ref DDS_DataReaderProtocolStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderProtocolStatus_equals", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean equals(
        in DDS_DataReaderProtocolStatus left,
        in DDS_DataReaderProtocolStatus right);

} // DDS_DataReaderProtocolStatus

}

#pragma warning restore 1591
