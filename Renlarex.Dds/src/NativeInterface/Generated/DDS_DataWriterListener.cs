using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
[System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
internal struct DDS_DataWriterListener
{
    public DDS_Listener as_listener;
    public System.IntPtr on_offered_deadline_missed;
    public System.IntPtr on_offered_incompatible_qos;
    public System.IntPtr on_liveliness_lost;
    public System.IntPtr on_publication_matched;
    public System.IntPtr on_reliable_writer_cache_changed;
    public System.IntPtr on_reliable_reader_activity_changed;
    public System.IntPtr on_destination_unreachable;
    public System.IntPtr on_data_request;
    public System.IntPtr on_data_return;
    public System.IntPtr on_sample_removed;
    public System.IntPtr on_instance_replaced;
    public System.IntPtr on_application_acknowledgment;
    public System.IntPtr on_service_request_accepted;

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_offered_deadline_missed_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_offered_deadline_missed_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_OfferedDeadlineMissedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_liveliness_lost_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_liveliness_lost_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_LivelinessLostStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_offered_incompatible_qos_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_offered_incompatible_qos_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_OfferedIncompatibleQosStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_publication_matched_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_publication_matched_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_PublicationMatchedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_reliable_writer_cache_changed_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_reliable_writer_cache_changed_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_ReliableWriterCacheChangedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_reliable_reader_activity_changed_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_reliable_reader_activity_changed_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_ReliableReaderActivityChangedStatus status);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_destination_unreachable_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_destination_unreachable_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_InstanceHandle_t handle, System.IntPtr destination);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_data_request_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern System.IntPtr 
    on_data_request_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_Cookie_t cookie);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_data_return_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_data_return_noop(System.IntPtr listener_data, DDS_DataWriter writer, System.IntPtr instance_data, [In] in DDS_Cookie_t cookie);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_sample_removed_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_sample_removed_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_Cookie_t cookie);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_instance_replaced_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_instance_replaced_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_InstanceHandle_t handle);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_application_acknowledgement_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_application_acknowledgement_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_AcknowledgmentInfo info);

    [DllImport("nddsc", EntryPoint = "DDS_DataWriterListener_on_service_request_accepted_noop", CallingConvention = CallingConvention.Cdecl)]
    public static extern void 
    on_service_request_accepted_noop(System.IntPtr listener_data, DDS_DataWriter writer, [In] in DDS_ServiceRequestAcceptedStatus status);

}
}
