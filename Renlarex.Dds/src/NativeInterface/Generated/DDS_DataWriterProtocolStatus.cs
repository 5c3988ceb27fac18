using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterProtocolStatus
{
    public long pushed_sample_count;
    public long pushed_sample_count_change;
    public long pushed_sample_bytes;
    public long pushed_sample_bytes_change;
    public long filtered_sample_count;
    public long filtered_sample_count_change;
    public long filtered_sample_bytes;
    public long filtered_sample_bytes_change;
    public long sent_heartbeat_count;
    public long sent_heartbeat_count_change;
    public long sent_heartbeat_bytes;
    public long sent_heartbeat_bytes_change;
    public long pulled_sample_count;
    public long pulled_sample_count_change;
    public long pulled_sample_bytes;
    public long pulled_sample_bytes_change;
    public long received_ack_count;
    public long received_ack_count_change;
    public long received_ack_bytes;
    public long received_ack_bytes_change;
    public long received_nack_count;
    public long received_nack_count_change;
    public long received_nack_bytes;
    public long received_nack_bytes_change;
    public long sent_gap_count;
    public long sent_gap_count_change;
    public long sent_gap_bytes;
    public long sent_gap_bytes_change;
    public long rejected_sample_count;
    public long rejected_sample_count_change;
    public int send_window_size;
    public DDS_SequenceNumber_t first_available_sample_sequence_number;
    public DDS_SequenceNumber_t last_available_sample_sequence_number;
    public DDS_SequenceNumber_t first_unacknowledged_sample_sequence_number;
    public DDS_SequenceNumber_t first_available_sample_virtual_sequence_number;
    public DDS_SequenceNumber_t last_available_sample_virtual_sequence_number;
    public DDS_SequenceNumber_t first_unacknowledged_sample_virtual_sequence_number;
    public DDS_InstanceHandle_t first_unacknowledged_sample_subscription_handle;
    public DDS_SequenceNumber_t first_unelapsed_keep_duration_sample_sequence_number;
    public long pushed_fragment_count;
    public long pushed_fragment_bytes;
    public long pulled_fragment_count;
    public long pulled_fragment_bytes;
    public long received_nack_fragment_count;
    public long received_nack_fragment_bytes;

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterProtocolStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    initialize([Out] out DDS_DataWriterProtocolStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterProtocolStatus_copy", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    copy(ref DDS_DataWriterProtocolStatus self, [In] in DDS_DataWriterProtocolStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterProtocolStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    finalize(ref DDS_DataWriterProtocolStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterProtocolStatus_equals", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean
    equals([In] in DDS_DataWriterProtocolStatus left, [In] in DDS_DataWriterProtocolStatus right);

}
}
