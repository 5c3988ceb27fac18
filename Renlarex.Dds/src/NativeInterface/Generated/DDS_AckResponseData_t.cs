using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_AckResponseData_t
{
    internal DDS_OctetSeq value;

    [DllImport("nddsc", EntryPoint = "DDS_AckResponseData_t_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_AckResponseData_t self);

    [DllImport("nddsc", EntryPoint = "DDS_AckResponseData_t_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_AckResponseData_t self);

    [DllImport("nddsc", EntryPoint = "DDS_AckResponseData_t_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_AckResponseData_t self,
        in DDS_AckResponseData_t from);

} // DDS_AckResponseData_t

}

#pragma warning restore 1591
