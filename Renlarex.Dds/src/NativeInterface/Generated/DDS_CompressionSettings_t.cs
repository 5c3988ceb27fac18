using System.CodeDom.Compiler;
using System.Runtime.InteropServices;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_CompressionSettings_t
{
    internal uint compression_ids;
    internal uint writer_compression_level;
    internal int writer_compression_threshold;
}
}
