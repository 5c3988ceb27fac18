using Renlarex.Dds.NativeInterface.Helpers;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated {

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_PropertyQosPolicy {
    internal global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertySeq value;

    [DllImport("nddsc", EntryPoint = "DDS_PropertyQosPolicy_initialize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_PropertyQosPolicy_finalize"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_PropertyQosPolicy_copy"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::System.IntPtr copy(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicy self, in DDS_PropertyQosPolicy from);

    [DllImport("nddsc", EntryPoint = "DDS_PropertyQosPolicy_parse_property_validation_action"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool parse_property_validation_action(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicyValidationAction validationAction, in DDS_PropertyQosPolicy inputProperty);

    [DllImport("nddsc", EntryPoint = "DDS_PropertyQosPolicy_validate_plugin_property_suffixes"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::Renlarex.Dds.NativeInterface.Helpers.RENLAREXBool validate_plugin_property_suffixes(in DDS_PropertyQosPolicy inputProperty, global::System.IntPtr prefix, global::System.IntPtr validPublicPluginPropertySuffixes, global::System.IntPtr validPrivatePluginPropertySuffixes, global::System.IntPtr omittedPrefix, global::Renlarex.Dds.NativeInterface.Generated.DDS_PropertyQosPolicyValidationAction validationAction);

}

[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal enum DDS_PropertyQosPolicyValidationAction : int {
    UNKNOWN_VALUE_DDS_PROPERTY_QOS_POLICY_VALIDATION_ACTION_WARNING = 0,
    DDS_PROPERTY_QOS_POLICY_VALIDATION_ACTION_EXCEPTION = 0,
    DDS_PROPERTY_QOS_POLICY_VALIDATION_ACTION_SKIP = 1
}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_Property_t {
    internal global::System.IntPtr name;
    internal global::System.IntPtr value;
    internal global::Renlarex.Dds.NativeInterface.Helpers.DDS_Boolean propagate;
}

[StructLayout(LayoutKind.Sequential)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("connextdds", "7.3.0.8")]
internal unsafe struct DDS_ProxyTypeSupport {
    internal global::System.IntPtr registerType;
    internal global::System.IntPtr deleteUserData;
    internal global::System.IntPtr userData;

    [DllImport("nddsc", EntryPoint = "DDS_ProxyTypeSupport_new"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::System.IntPtr @new();

    [DllImport("nddsc", EntryPoint = "DDS_ProxyTypeSupport_delete"
               , CallingConvention = CallingConvention.Cdecl)]
    internal static extern void delete(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ProxyTypeSupport self);
}

}
