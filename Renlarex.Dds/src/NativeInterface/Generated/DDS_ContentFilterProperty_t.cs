using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_ContentFilterProperty_t
{
    internal System.IntPtr content_filter_topic_name;
    internal System.IntPtr related_topic_name;
    internal System.IntPtr filter_class_name;
    internal System.IntPtr filter_expression;
    internal DDS_StringSeq expression_parameters;

    [DllImport("nddsc", EntryPoint = "DDS_ContentFilterProperty_t_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_ContentFilterProperty_t self);

    [DllImport("nddsc", EntryPoint = "DDS_ContentFilterProperty_t_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_ContentFilterProperty_t self);

    [DllImport("nddsc", EntryPoint = "DDS_ContentFilterProperty_t_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_ContentFilterProperty_t self,
        in DDS_ContentFilterProperty_t from);

} // DDS_ContentFilterProperty_t
}

#pragma warning restore 1591
