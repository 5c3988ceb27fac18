using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{
[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_CoherentSetInfo_t
{
    internal DDS_GUID_t group_guid;
    internal DDS_SequenceNumber_t coherent_set_sequence_number;
    internal DDS_SequenceNumber_t group_coherent_set_sequence_number;
    internal DDS_Boolean incomplete_coherent_set;
}
}

#pragma warning restore 1591
