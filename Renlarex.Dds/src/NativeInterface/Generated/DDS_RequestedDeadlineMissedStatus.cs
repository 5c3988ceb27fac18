using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_RequestedDeadlineMissedStatus
    {
        internal int total_count;
        internal int total_count_change;
        internal DDS_InstanceHandle_t last_instance_handle;

        [DllImport("nddsc", EntryPoint = "DDS_RequestedDeadlineMissedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_RequestedDeadlineMissedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedDeadlineMissedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_RequestedDeadlineMissedStatus self, in DDS_RequestedDeadlineMissedStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedDeadlineMissedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_RequestedDeadlineMissedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_RequestedDeadlineMissedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_RequestedDeadlineMissedStatus left, in DDS_RequestedDeadlineMissedStatus right);
    }
}
