using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataReaderResourceLimitsInstanceReplacementSettings
{
    public DDS_DataReaderInstanceRemovalKind alive_instance_removal;
    public DDS_DataReaderInstanceRemovalKind disposed_instance_removal;
    public DDS_DataReaderInstanceRemovalKind no_writers_instance_removal;

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderResourceLimitsInstanceReplacementSettings_equals", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean
    equals([In] in DDS_DataReaderResourceLimitsInstanceReplacementSettings left, [In] in DDS_DataReaderResourceLimitsInstanceReplacementSettings right);

}
}
