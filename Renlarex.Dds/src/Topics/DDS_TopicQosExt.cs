/*
 * Holds one Cdecl binding into nddsc that prints a DDS_TopicQos and reports a DDS_ReturnCode_t.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Topics
{
    internal static class DDS_TopicQosExt
    {
        /// <summary>
        /// The topic QoS and print format go by readonly reference, while the string buffer, its
        /// size and base are raw IntPtr arguments.
        /// </summary>
        [DllImport("nddsc",
            EntryPoint = "DDS_TopicQos_to_string_w_params",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_TopicQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }
}
