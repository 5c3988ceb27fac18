using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SampleIdentity_t
    {
        internal DDS_GUID_t writer_guid;
        internal DDS_SequenceNumber_t sequence_number;

        [DllImport("nddsc", EntryPoint = "DDS_SampleIdentity_t_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void initialize(out DDS_SampleIdentity_t self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleIdentity_t_finalize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void finalize(ref DDS_SampleIdentity_t self);

        [DllImport("nddsc", EntryPoint = "DDS_SampleIdentity_t_copy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr copy(ref DDS_SampleIdentity_t self, in DDS_SampleIdentity_t from);
    }
}
