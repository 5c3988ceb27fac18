using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_QosPrintFormat {
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean is_standalone;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean print_private;
    internal uint indent;
}
}
