using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_RtpsReliableReaderProtocol_t
    {
        internal DDS_Duration_t min_heartbeat_response_delay;
        internal DDS_Duration_t max_heartbeat_response_delay;
        internal DDS_Duration_t heartbeat_suppression_duration;
        internal DDS_Duration_t nack_period;
        internal int receive_window_size;
        internal DDS_Duration_t round_trip_time;
        internal DDS_Duration_t app_ack_period;
        internal DDS_Duration_t min_app_ack_response_keep_duration;
        internal int samples_per_app_ack;
    }
}
