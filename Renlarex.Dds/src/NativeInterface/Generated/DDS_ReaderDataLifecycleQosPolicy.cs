using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReaderDataLifecycleQosPolicy {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t autopurge_nowriter_samples_delay;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t autopurge_disposed_samples_delay;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t autopurge_disposed_instances_delay;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_Duration_t autopurge_nowriter_instances_delay;
}

}
