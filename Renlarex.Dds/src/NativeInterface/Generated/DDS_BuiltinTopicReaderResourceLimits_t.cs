using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_BuiltinTopicReaderResourceLimits_t
{
    internal int initial_samples;
    internal int max_samples;
    internal int initial_infos;
    internal int max_infos;
    internal int initial_outstanding_reads;
    internal int max_outstanding_reads;
    internal int max_samples_per_read;
    internal DDS_Boolean disable_fragmentation_support;
    internal int max_fragmented_samples;
    internal int initial_fragmented_samples;
    internal int max_fragmented_samples_per_remote_writer;
    internal int max_fragments_per_sample;
    internal DDS_Boolean dynamically_allocate_fragmented_samples;
}
}

#pragma warning restore 1591
