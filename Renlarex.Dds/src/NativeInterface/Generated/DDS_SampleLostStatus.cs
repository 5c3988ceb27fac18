using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SampleLostStatus
    {
        internal int total_count;
        internal int total_count_change;
        internal DDS_SampleLostStatusKind last_reason;

        [DllImport("nddsc", EntryPoint = "DDS_SampleLostStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_SampleLostStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleLostStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_SampleLostStatus self, in DDS_SampleLostStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_SampleLostStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_SampleLostStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleLostStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_SampleLostStatus left, in DDS_SampleLostStatus right);
    }
}
