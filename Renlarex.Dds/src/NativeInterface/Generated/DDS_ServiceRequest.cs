using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_ServiceRequest
    {
        internal Int32 service_id;
        internal DDS_GUID_t instance_id;
        internal DDS_OctetSeq request_body;

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequest_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool initialize(out DDS_ServiceRequest self);

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequest_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_ServiceRequest self);

        [DllImport("nddsc", EntryPoint = "DDS_ServiceRequest_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern RENLAREXBool copy(ref DDS_ServiceRequest self, in DDS_ServiceRequest @from);
    }
}
