using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_RequestedIncompatibleQosStatus
    {
        internal int total_count;
        internal int total_count_change;
        internal DDS_QosPolicyId_t last_policy_id;
        internal DDS_QosPolicyCountSeq policies;

        [DllImport("nddsc", EntryPoint = "DDS_RequestedIncompatibleQosStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_RequestedIncompatibleQosStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedIncompatibleQosStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_RequestedIncompatibleQosStatus self, in DDS_RequestedIncompatibleQosStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedIncompatibleQosStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_RequestedIncompatibleQosStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedIncompatibleQosStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_RequestedIncompatibleQosStatus left, in DDS_RequestedIncompatibleQosStatus right);
    }
}
