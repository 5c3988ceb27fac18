using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_SubscriberListener
    {
        internal DDS_DataReaderListener as_datareaderlistener;
        internal IntPtr on_data_on_readers;

        [DllImport("nddsc", EntryPoint = "DDS_SubscriberListener_on_data_on_readers_noop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void on_data_on_readers_noop(IntPtr listener_data, DDS_Subscriber sub);
    }
}
