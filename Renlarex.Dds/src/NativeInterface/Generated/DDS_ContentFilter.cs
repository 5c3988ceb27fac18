using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_ContentFilter
{
    internal System.IntPtr compile;
    internal System.IntPtr writer_compile;
    internal System.IntPtr evaluate;
    internal System.IntPtr writer_evaluate;
    internal System.IntPtr finalize;
    internal System.IntPtr writer_finalize;
    internal System.IntPtr writer_attach;
    internal System.IntPtr writer_detach;
    internal System.IntPtr writer_return_loan;
    internal System.IntPtr filter_data;

    [DllImport("nddsc", EntryPoint = "DDS_ContentFilter_free_filter_name", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free_filter_name(System.IntPtr name);
}
}
