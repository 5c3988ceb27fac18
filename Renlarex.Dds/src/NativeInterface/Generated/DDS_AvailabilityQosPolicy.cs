using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_AvailabilityQosPolicy
{
    internal DDS_Boolean enable_required_subscriptions;
    internal DDS_Duration_t max_data_availability_waiting_time;
    internal DDS_Duration_t max_endpoint_availability_waiting_time;
    internal DDS_EndpointGroupSeq required_matched_endpoint_groups;

    [DllImport("nddsc", EntryPoint = "DDS_AvailabilityQosPolicy_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_AvailabilityQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_AvailabilityQosPolicy_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_AvailabilityQosPolicy self);

    [DllImport("nddsc", EntryPoint = "DDS_AvailabilityQosPolicy_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_AvailabilityQosPolicy self,
        in DDS_AvailabilityQosPolicy from);

} // DDS_AvailabilityQosPolicy

}

#pragma warning restore 1591
