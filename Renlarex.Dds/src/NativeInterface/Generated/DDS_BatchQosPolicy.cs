using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_BatchQosPolicy
{
    internal DDS_Boolean enable;
    internal int max_data_bytes;
    internal int max_meta_data_bytes;
    internal int max_samples;
    internal DDS_Duration_t max_flush_delay;
    internal DDS_Duration_t source_timestamp_resolution;
    internal DDS_Boolean thread_safe_write;
}
}

#pragma warning restore 1591
