using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublishModeQosPolicy {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicyKind kind;
    internal global::System.IntPtr flow_controller_name;
    internal int priority;

    [DllImport("nddsc", EntryPoint = "DDS_PublishModeQosPolicy_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_PublishModeQosPolicy_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_PublishModeQosPolicy_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::System.IntPtr copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicy self, in DDS_PublishModeQosPolicy from);

    [DllImport("nddsc", EntryPoint = "DDS_PublishModeQosPolicy_free_name"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free_name(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicy self);

}

[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal enum DDS_PublishModeQosPolicyKind : int {
    DDS_SYNCHRONOUS_PUBLISH_MODE_QOS = 0,
    DDS_ASYNCHRONOUS_PUBLISH_MODE_QOS = 1
}

}
