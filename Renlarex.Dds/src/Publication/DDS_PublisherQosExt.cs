/*
 * Binds nddsc's DDS_PublisherQos_to_string_w_params, which prints a publisher QoS and reports the
 * outcome as a DDS_ReturnCode_t.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Publication
{
    internal static class DDS_PublisherQosExt
    {
        /// <summary>
        /// The publisher QoS and format are passed by readonly reference; string, string_size and
        /// base stay untyped IntPtr values.
        /// </summary>
        [DllImport("nddsc",
            EntryPoint = "DDS_PublisherQos_to_string_w_params",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_PublisherQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }
}
