using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SubscriberEntityListener
    {
        internal IntPtr on_before_create;
        internal IntPtr on_after_create;
        internal IntPtr on_before_delete;
        internal IntPtr on_after_delete;
        internal IntPtr on_before_set_qos;
        internal IntPtr on_after_set_qos;
        internal IntPtr on_before_delete_contained;
        internal IntPtr on_after_delete_contained;
        internal IntPtr on_before_set_listener;
        internal IntPtr on_after_set_listener;
        internal IntPtr on_get_listener;
    }
}
