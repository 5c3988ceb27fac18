/*
 * Binds nddscore's PRESTypePluginDefaultParticipantData_new as Create, taking one participant info
 * handle and returning a native handle through the Cdecl calling convention.
 */
#define TYPEPLUGIN_ENABLED
#define C_TYPEPLUGIN

using System;

using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface.TypePlugin;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    internal static class PRESTypePluginDefaultParticipantDataExt
    {
        [DllImport("nddscore",
            EntryPoint = "PRESTypePluginDefaultParticipantData_new",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr Create(IntPtr participantInfo);
    }
}
