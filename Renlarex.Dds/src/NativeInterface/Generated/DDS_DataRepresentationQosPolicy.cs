using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataRepresentationQosPolicy
{
    public DDS_DataRepresentationIdSeq value;
    public DDS_CompressionSettings_t compression_settings;

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    initialize([Out] out DDS_DataRepresentationQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    finalize(ref DDS_DataRepresentationQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr 
    copy(ref DDS_DataRepresentationQosPolicy self, [In] in DDS_DataRepresentationQosPolicy from);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_contains", CallingConvention = CallingConvention.Cdecl)]
    public static extern DDS_Boolean 
    contains([In] in DDS_DataRepresentationQosPolicy self, short representation_id);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_getNativeEncapsulation", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort 
    getNativeEncapsulation(short representation_id);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_getNativeEncapsulationWithRepresentationMask", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort 
    getNativeEncapsulationWithRepresentationMask(short representation_id, int allowed_data_representation);

    [DllImport("nddsc", EntryPoint = "DDS_DataRepresentationQosPolicy_resolve_data_representation_id", CallingConvention = CallingConvention.Cdecl)]
    public static extern short 
    resolve_data_representation_id(short selected_data_representation, int allowed_data_representation);

}
}
