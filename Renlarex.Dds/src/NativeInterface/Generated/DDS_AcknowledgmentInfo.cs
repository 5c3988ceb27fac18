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
internal struct DDS_AcknowledgmentInfo
{
    internal DDS_InstanceHandle_t subscription_handle;
    internal DDS_SampleIdentity_t sample_identity;
    internal DDS_Cookie_t cookie;
    internal DDS_Boolean valid_response_data;
    internal DDS_AckResponseData_t response_data;

    [DllImport("nddsc", EntryPoint = "DDS_AcknowledgmentInfo_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_AcknowledgmentInfo self);

    [DllImport("nddsc", EntryPoint = "DDS_AcknowledgmentInfo_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_AcknowledgmentInfo self);

    [DllImport("nddsc", EntryPoint = "DDS_AcknowledgmentInfo_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_AcknowledgmentInfo self,
        in DDS_AcknowledgmentInfo src);

    [DllImport("nddsc", EntryPoint = "DDS_AcknowledgmentInfo_equals", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean equals(
        in DDS_AcknowledgmentInfo left,
        in DDS_AcknowledgmentInfo right);

} // DDS_AcknowledgmentInfo

}
