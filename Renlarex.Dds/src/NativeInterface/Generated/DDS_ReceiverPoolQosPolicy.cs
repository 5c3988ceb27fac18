using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReceiverPoolQosPolicy {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ThreadSettings_t thread;
    internal int initial_receive_threads;
    internal int max_receive_threads;
    internal int buffer_size;
    internal int buffer_alignment;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean is_timestamp_enabled;

    [DllImport("nddsc", EntryPoint = "DDS_ReceiverPoolQosPolicy_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_ReceiverPoolQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_ReceiverPoolQosPolicy_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReceiverPoolQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_ReceiverPoolQosPolicy_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::System.IntPtr copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ReceiverPoolQosPolicy self, in DDS_ReceiverPoolQosPolicy from);

}
}
