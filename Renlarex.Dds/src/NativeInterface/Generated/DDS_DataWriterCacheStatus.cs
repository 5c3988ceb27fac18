using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterCacheStatus
{
    public long sample_count_peak;
    public long sample_count;
    public long alive_instance_count;
    public long alive_instance_count_peak;
    public long disposed_instance_count;
    public long disposed_instance_count_peak;
    public long unregistered_instance_count;
    public long unregistered_instance_count_peak;

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterCacheStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    initialize([Out] out DDS_DataWriterCacheStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterCacheStatus_copy", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    copy(ref DDS_DataWriterCacheStatus self, [In] in DDS_DataWriterCacheStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterCacheStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_ReturnCode_t 
    finalize(ref DDS_DataWriterCacheStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterCacheStatus_equals", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean
    equals([In] in DDS_DataWriterCacheStatus left, [In] in DDS_DataWriterCacheStatus right);

}
}
