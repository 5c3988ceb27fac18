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
internal struct DDS_ChannelSettings_t
{
    internal DDS_TransportMulticastSettingsSeq multicast_settings;
    internal System.IntPtr filter_expression;
    internal int priority;

    [DllImport("nddsc", EntryPoint = "DDS_ChannelSettings_t_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern RENLAREXBool initialize(out DDS_ChannelSettings_t self);

    [DllImport("nddsc", EntryPoint = "DDS_ChannelSettings_t_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_ChannelSettings_t self);

    [DllImport("nddsc", EntryPoint = "DDS_ChannelSettings_t_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern RENLAREXBool copy(
        ref DDS_ChannelSettings_t self,
        in DDS_ChannelSettings_t from);

    [DllImport("nddsc", EntryPoint = "DDS_ChannelSettings_t_equals", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DDS_Boolean equals(
        in DDS_ChannelSettings_t left,
        in DDS_ChannelSettings_t right);

} // DDS_ChannelSettings_t

}

#pragma warning restore 1591
