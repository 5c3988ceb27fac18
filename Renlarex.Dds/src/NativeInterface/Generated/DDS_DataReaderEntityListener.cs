using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_DataReaderEntityListener
{
    internal System.IntPtr on_before_create;
    internal System.IntPtr on_after_create;
    internal System.IntPtr on_before_delete;
    internal System.IntPtr on_after_delete;
    internal System.IntPtr on_before_set_qos;
    internal System.IntPtr on_after_set_qos;
    internal System.IntPtr on_before_set_listener;
    internal System.IntPtr on_after_set_listener;
    internal System.IntPtr on_get_listener;
}
}
