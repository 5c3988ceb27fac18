/*
 * Binds nddscore's PRESTypePluginDefaultEndpointData_new as Create, which builds a native
 * endpoint-data handle from participant data and endpoint info plus four function pointers for
 * creating and deleting samples and keys.
 */
#define TYPEPLUGIN_ENABLED
#define C_TYPEPLUGIN

using System;

using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface.TypePlugin;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    internal static class PRESTypePluginDefaultEndpointDataExt
    {
        [DllImport("nddscore",
            EntryPoint = "PRESTypePluginDefaultEndpointData_new",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr Create(IntPtr participantData,
            IntPtr endpointInfo,
            IntPtr createSampleFnc,
            IntPtr deleteSampleFnc,
            IntPtr createKeyFnc,
            IntPtr deleteKeyFnc);
    }
}
