using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_RtpsReliableWriterProtocol_t
    {
        internal int low_watermark;
        internal int high_watermark;
        internal DDS_Duration_t heartbeat_period;
        internal DDS_Duration_t fast_heartbeat_period;
        internal DDS_Duration_t late_joiner_heartbeat_period;
        internal DDS_Duration_t virtual_heartbeat_period;
        internal int samples_per_virtual_heartbeat;
        internal int max_heartbeat_retries;
        internal DDS_Boolean inactivate_nonprogressing_readers;
        internal int heartbeats_per_max_samples;
        internal DDS_Duration_t min_nack_response_delay;
        internal DDS_Duration_t max_nack_response_delay;
        internal DDS_Duration_t nack_suppression_duration;
        internal int max_bytes_per_nack_response;
        internal DDS_Duration_t disable_positive_acks_min_sample_keep_duration;
        internal DDS_Duration_t disable_positive_acks_max_sample_keep_duration;
        internal DDS_Duration_t disable_positive_acks_sample_min_separation;
        internal DDS_Boolean disable_positive_acks_enable_adaptive_sample_keep_duration;
        internal DDS_Boolean disable_positive_acks_enable_spin_wait;
        internal int disable_positive_acks_decrease_sample_keep_duration_factor;
        internal int disable_positive_acks_increase_sample_keep_duration_factor;
        internal int min_send_window_size;
        internal int max_send_window_size;
        internal DDS_Duration_t send_window_update_period;
        internal int send_window_increase_factor;
        internal int send_window_decrease_factor;
        internal DDS_Boolean enable_multicast_periodic_heartbeat;
        internal int multicast_resend_threshold;
        internal DDS_Boolean disable_repair_piggyback_heartbeat;
    }
}
