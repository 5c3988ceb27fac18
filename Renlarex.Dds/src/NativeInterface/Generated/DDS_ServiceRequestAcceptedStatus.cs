using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_ServiceRequestAcceptedStatus
    {
        internal int total_count;
        internal int total_count_change;
        internal int current_count;
        internal int current_count_change;
        internal DDS_InstanceHandle_t last_request_handle;
        internal int service_id;

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequestAcceptedStatus_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize(out DDS_ServiceRequestAcceptedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequestAcceptedStatus_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t copy(ref DDS_ServiceRequestAcceptedStatus self, in DDS_ServiceRequestAcceptedStatus source);

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequestAcceptedStatus_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t finalize(ref DDS_ServiceRequestAcceptedStatus self);

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequestAcceptedStatus_equals", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean equals(in DDS_ServiceRequestAcceptedStatus left, in DDS_ServiceRequestAcceptedStatus right);
    }
}
