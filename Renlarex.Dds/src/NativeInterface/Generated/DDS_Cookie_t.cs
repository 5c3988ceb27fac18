using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_Cookie_t
{
    internal DDS_OctetSeq value;

    [DllImport("nddsc", EntryPoint = "DDS_Cookie_t_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_Cookie_t self);

    [DllImport("nddsc", EntryPoint = "DDS_Cookie_t_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_Cookie_t self);

    [DllImport("nddsc", EntryPoint = "DDS_Cookie_t_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_Cookie_t self,
        in DDS_Cookie_t from);

} // DDS_Cookie_t

}

#pragma warning restore 1591
