using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataTags
{
    public DDS_TagSeq tags;

    [DllImport("nddsc", EntryPoint = "DDS_DataTags_initialize", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    initialize([Out] out DDS_DataTags self);

    [DllImport("nddsc", EntryPoint = "DDS_DataTags_finalize", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    finalize(ref DDS_DataTags self);

    [DllImport("nddsc", EntryPoint = "DDS_DataTags_copy", CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr 
    copy(ref DDS_DataTags self, [In] in DDS_DataTags from);

}
}
