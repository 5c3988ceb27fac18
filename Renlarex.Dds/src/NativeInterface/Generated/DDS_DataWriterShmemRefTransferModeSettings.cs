using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterShmemRefTransferModeSettings
{
    public DDS_Boolean enable_data_consistency_check;

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterShmemRefTransferModeSettings_equals", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean
    equals([In] in DDS_DataWriterShmemRefTransferModeSettings left, [In] in DDS_DataWriterShmemRefTransferModeSettings right);

}
}
