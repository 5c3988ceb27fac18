using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PublicationMatchedStatus {
    internal int total_count;
    internal int total_count_change;
    internal int current_count;
    internal int current_count_peak;
    internal int current_count_change;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_InstanceHandle_t last_subscription_handle;

    [DllImport("nddsc", EntryPoint = "DDS_PublicationMatchedStatus_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationMatchedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_PublicationMatchedStatus_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationMatchedStatus self, in DDS_PublicationMatchedStatus source);

    [DllImport("nddsc", EntryPoint = "DDS_PublicationMatchedStatus_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Generated.DDS_ReturnCode_t finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PublicationMatchedStatus self);

    [DllImport("nddsc", EntryPoint = "DDS_PublicationMatchedStatus_equals"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean equals(in DDS_PublicationMatchedStatus left, in DDS_PublicationMatchedStatus right);
}

}
