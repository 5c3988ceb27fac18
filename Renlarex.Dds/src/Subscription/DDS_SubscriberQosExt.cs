/*
 * Binds nddsc's DDS_SubscriberQos_to_string_w_params for printing a subscriber QoS, with a
 * DDS_ReturnCode_t reporting the result.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Subscription
{
    internal static class DDS_SubscriberQosExt
    {
        /// <summary>
        /// Both the subscriber QoS and format structures are passed by in reference; the remaining
        /// three arguments are unmanaged pointers.
        /// </summary>
        [DllImport("nddsc",
            EntryPoint = "DDS_SubscriberQos_to_string_w_params",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t to_string_w_params(
            in DDS_SubscriberQos self,
            IntPtr @string,
            IntPtr string_size,
            IntPtr @base,
            in DDS_QosPrintFormat format);
    }
}
