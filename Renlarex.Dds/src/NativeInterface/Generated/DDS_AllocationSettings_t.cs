using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_AllocationSettings_t
{
    internal int initial_count;
    internal int max_count;
    internal int incremental_count;
}
}
