using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublisherEntityListener {
    internal global::System.IntPtr on_before_create;
    internal global::System.IntPtr on_after_create;
    internal global::System.IntPtr on_before_delete;
    internal global::System.IntPtr on_after_delete;
    internal global::System.IntPtr on_before_set_qos;
    internal global::System.IntPtr on_after_set_qos;
    internal global::System.IntPtr on_before_delete_contained;
    internal global::System.IntPtr on_after_delete_contained;
    internal global::System.IntPtr on_before_set_listener;
    internal global::System.IntPtr on_after_set_listener;
    internal global::System.IntPtr on_get_listener;
}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublisherListener {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_DataWriterListener as_datawriterlistener;
}
}
