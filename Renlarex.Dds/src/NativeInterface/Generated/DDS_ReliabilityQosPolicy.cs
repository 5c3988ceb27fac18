using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReliabilityQosPolicy {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicyKind kind;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t max_blocking_time;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicyAcknowledgmentModeKind acknowledgment_kind;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_InstanceStateConsistencyKind instance_state_consistency_kind;

    [DllImport("nddsc", EntryPoint = "DDS_ReliabilityQosPolicy_to_presentation_instance_state_consistency_kind"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t to_presentation_instance_state_consistency_kind(in DDS_ReliabilityQosPolicy self, ref global::Renlarex.Dds.NativeInterface.Generated.PRESInstanceStateConsistencyKind dst);

}

[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal enum DDS_ReliabilityQosPolicyAcknowledgmentModeKind : int {
    DDS_PROTOCOL_ACKNOWLEDGMENT_MODE = 0,
    DDS_APPLICATION_AUTO_ACKNOWLEDGMENT_MODE = 1,
    DDS_APPLICATION_ORDERED_ACKNOWLEDGMENT_MODE = 2,
    DDS_APPLICATION_EXPLICIT_ACKNOWLEDGMENT_MODE = 3
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal enum DDS_ReliabilityQosPolicyKind : int {
    DDS_BEST_EFFORT_RELIABILITY_QOS = 0,
    DDS_RELIABLE_RELIABILITY_QOS = 1
}

}
