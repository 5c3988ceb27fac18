using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterTransferModeQosPolicy
{
    public DDS_DataWriterShmemRefTransferModeSettings shmem_ref_settings;
}
}
