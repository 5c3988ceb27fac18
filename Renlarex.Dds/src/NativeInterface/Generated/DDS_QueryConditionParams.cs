using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_QueryConditionParams {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_ReadConditionParams as_readconditionparams;
    internal global::System.IntPtr query_expression;
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_StringSeq query_parameters;

    [DllImport("nddsc", EntryPoint = "DDS_QueryConditionParams_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_QueryConditionParams self);

    [DllImport("nddsc", EntryPoint = "DDS_QueryConditionParams_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_QueryConditionParams self);

    [DllImport("nddsc", EntryPoint = "DDS_QueryConditionParams_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_QueryConditionParams self, in DDS_QueryConditionParams from);

}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ReadConditionParams {
    internal uint sample_states;
    internal uint view_states;
    internal uint instance_states;
    internal uint stream_kinds;
}
}
