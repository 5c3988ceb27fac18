using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;


#pragma warning disable 1591

namespace Renlarex.Dds.NativeInterface.Generated
{

[GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential)]
internal struct DDS_DataReaderListener
{
    internal DDS_Listener as_listener;
    internal System.IntPtr on_requested_deadline_missed;
    internal System.IntPtr on_requested_incompatible_qos;
    internal System.IntPtr on_sample_rejected;
    internal System.IntPtr on_liveliness_changed;
    internal System.IntPtr on_data_available;
    internal System.IntPtr on_subscription_matched;
    internal System.IntPtr on_sample_lost;

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_requested_deadline_missed_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_requested_deadline_missed_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_RequestedDeadlineMissedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_liveliness_changed_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_liveliness_changed_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_LivelinessChangedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_requested_incompatible_qos_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_requested_incompatible_qos_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_RequestedIncompatibleQosStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_sample_rejected_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_sample_rejected_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_SampleRejectedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_data_available_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_data_available_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_subscription_matched_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_subscription_matched_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_SubscriptionMatchedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataReaderListener_on_sample_lost_noop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void on_sample_lost_noop(
            System.IntPtr listener_data,
            DDS_DataReader reader,
            in DDS_SampleLostStatus status);

}
}
