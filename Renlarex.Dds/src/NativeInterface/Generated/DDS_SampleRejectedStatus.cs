using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SampleRejectedStatus
    {
        internal int total_count;
        internal int total_count_change;
        internal DDS_SampleRejectedStatusKind last_reason;
        internal DDS_InstanceHandle_t last_instance_handle;

        [DllImport("nddsc", EntryPoint = "DDS_SampleRejectedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_SampleRejectedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleRejectedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_SampleRejectedStatus self, in DDS_SampleRejectedStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_SampleRejectedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_SampleRejectedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleRejectedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_SampleRejectedStatus left, in DDS_SampleRejectedStatus right);
    }
}
