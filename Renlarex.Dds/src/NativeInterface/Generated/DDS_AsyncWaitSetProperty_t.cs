using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;

#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_AsyncWaitSetProperty_t
{
    internal DDS_WaitSetProperty_t waitset_property;
    internal uint thread_pool_size;
    internal DDS_ThreadSettings_t thread_settings;
    internal System.IntPtr thread_name_prefix;
    internal DDS_Duration_t wait_timeout;
    internal int level;

    [DllImport("nddsc", EntryPoint = "DDS_AsyncWaitSetProperty_t_initialize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void initialize(out DDS_AsyncWaitSetProperty_t self);

    [DllImport("nddsc", EntryPoint = "DDS_AsyncWaitSetProperty_t_finalize", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void finalize(ref DDS_AsyncWaitSetProperty_t self);

    [DllImport("nddsc", EntryPoint = "DDS_AsyncWaitSetProperty_t_copy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern System.IntPtr copy(
        ref DDS_AsyncWaitSetProperty_t self,
        in DDS_AsyncWaitSetProperty_t from);

} // DDS_AsyncWaitSetProperty_t

}

#pragma warning restore 1591
