/*
 * Exposes one Cdecl binding into nddsc that formats a DDS_DataWriterQos as text, returning a
 * DDS_ReturnCode_t for the caller to check.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Publication
{
    internal static class DDS_DataWriterQosExt
    {
        /// <summary>
        /// The QoS and print format go as in parameters, passed by reference, while the output
        /// string, its size and the base are raw pointers.
        /// </summary>
        [DllImport("nddsc",
            EntryPoint = "DDS_DataWriterQos_to_string_w_params",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_DataWriterQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }
}
