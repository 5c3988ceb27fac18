using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_ConditionHandler
{
    internal System.IntPtr handler_data;
    internal System.IntPtr on_condition_triggered;
}
}
