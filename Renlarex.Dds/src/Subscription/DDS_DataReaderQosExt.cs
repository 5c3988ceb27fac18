/*
 * Declares a Cdecl import from nddsc that renders a DDS_DataReaderQos as text and returns a
 * DDS_ReturnCode_t.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Subscription
{
    internal static class DDS_DataReaderQosExt
    {
        /// <summary>
        /// Takes the reader QoS and format by readonly reference, with output string, its size and
        /// base left as raw pointers for the caller to supply.
        /// </summary>
        [DllImport("nddsc",
            EntryPoint = "DDS_DataReaderQos_to_string_w_params",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_DataReaderQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }
}
