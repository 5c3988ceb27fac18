using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated {

#pragma warning disable IDE0060 // Unused parameter
[GeneratedCode("connextdds", "7.3.0.8")]
internal class DDS_DataWriter : System.Runtime.InteropServices.SafeHandle
{                                                                           
    private readonly System.Func<System.IntPtr, bool> deleteFunc;

    public DDS_DataWriter(System.IntPtr nativePtr, System.Func<System.IntPtr, bool> deleteFunc)
        : base(nativePtr, true)
        => this.deleteFunc = deleteFunc;

    internal System.IntPtr Ptr
        => handle;

    public override bool IsInvalid
        => handle == System.IntPtr.Zero;

    protected
    override bool ReleaseHandle()
    {
        var r = deleteFunc(handle);
        handle = System.IntPtr.Zero;
        return r;
    }

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_assert_liveliness")]
    internal static extern DDS_ReturnCode_t
    assert_liveliness(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscription_locators")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscription_locators(DDS_DataWriter self,
        ref DDS_LocatorSeq locators);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscriptions")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscriptions(DDS_DataWriter self,
        ref DDS_InstanceHandleSeq subscription_handles);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_is_matched_subscription_active")]
    internal static extern DDS_ReturnCode_t
    is_matched_subscription_active(DDS_DataWriter self,
        ref DDS_Boolean is_active,
        in DDS_InstanceHandle_t subscription_handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscription_data")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscription_data(DDS_DataWriter self,
        ref DDS_SubscriptionBuiltinTopicData subscription_data,
        in DDS_InstanceHandle_t subscription_handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscription_participant_data")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscription_participant_data(DDS_DataWriter self,
        ref DDS_ParticipantBuiltinTopicData participant_data,
        in DDS_InstanceHandle_t subscription_handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_topic")]
    internal static extern System.IntPtr
    get_topic(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_publisher")]
    internal static extern System.IntPtr
    get_publisher(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_wait_for_acknowledgments")]
    internal static extern DDS_ReturnCode_t
    wait_for_acknowledgments(DDS_DataWriter self,
        in DDS_Duration_t max_wait);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_wait_for_sample_acknowledgment")]
    internal static extern DDS_ReturnCode_t
    wait_for_sample_acknowledgment(DDS_DataWriter self,
        in DDS_SampleIdentity_t identity,
        in DDS_Duration_t max_wait);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_is_sample_app_acknowledged")]
    internal static extern DDS_ReturnCode_t
    is_sample_app_acknowledged(DDS_DataWriter self,
        ref DDS_Boolean is_app_ack,
        in DDS_SampleIdentity_t identity);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_wait_for_asynchronous_publishing")]
    internal static extern DDS_ReturnCode_t
    wait_for_asynchronous_publishing(DDS_DataWriter self,
        in DDS_Duration_t max_wait);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_liveliness_lost_status")]
    internal static extern DDS_ReturnCode_t
    get_liveliness_lost_status(DDS_DataWriter self,
        ref DDS_LivelinessLostStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_offered_deadline_missed_status")]
    internal static extern DDS_ReturnCode_t
    get_offered_deadline_missed_status(DDS_DataWriter self,
        ref DDS_OfferedDeadlineMissedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_offered_incompatible_qos_status")]
    internal static extern DDS_ReturnCode_t
    get_offered_incompatible_qos_status(DDS_DataWriter self,
        ref DDS_OfferedIncompatibleQosStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_publication_matched_status")]
    internal static extern DDS_ReturnCode_t
    get_publication_matched_status(DDS_DataWriter self,
        ref DDS_PublicationMatchedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_reliable_writer_cache_changed_status")]
    internal static extern DDS_ReturnCode_t
    get_reliable_writer_cache_changed_status(DDS_DataWriter self,
        ref DDS_ReliableWriterCacheChangedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_reliable_reader_activity_changed_status")]
    internal static extern DDS_ReturnCode_t
    get_reliable_reader_activity_changed_status(DDS_DataWriter self,
        ref DDS_ReliableReaderActivityChangedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_datawriter_cache_status")]
    internal static extern DDS_ReturnCode_t
    get_datawriter_cache_status(DDS_DataWriter self,
        ref DDS_DataWriterCacheStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_datawriter_protocol_status")]
    internal static extern DDS_ReturnCode_t
    get_datawriter_protocol_status(DDS_DataWriter self,
        ref DDS_DataWriterProtocolStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscription_datawriter_protocol_status")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscription_datawriter_protocol_status(DDS_DataWriter self,
        ref DDS_DataWriterProtocolStatus status,
        in DDS_InstanceHandle_t subscription_handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_service_request_accepted_status")]
    internal static extern DDS_ReturnCode_t
    get_service_request_accepted_status(DDS_DataWriter self,
        ref DDS_ServiceRequestAcceptedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_liveliness_lost_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_liveliness_lost_status_ex(DDS_DataWriter self,
        ref DDS_LivelinessLostStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_offered_deadline_missed_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_offered_deadline_missed_status_ex(DDS_DataWriter self,
        ref DDS_OfferedDeadlineMissedStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_offered_incompatible_qos_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_offered_incompatible_qos_status_ex(DDS_DataWriter self,
        ref DDS_OfferedIncompatibleQosStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_publication_matched_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_publication_matched_status_ex(DDS_DataWriter self,
        ref DDS_PublicationMatchedStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_reliable_writer_cache_changed_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_reliable_writer_cache_changed_status_ex(DDS_DataWriter self,
        ref DDS_ReliableWriterCacheChangedStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_reliable_reader_activity_changed_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_reliable_reader_activity_changed_status_ex(DDS_DataWriter self,
        ref DDS_ReliableReaderActivityChangedStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_datawriter_cache_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_datawriter_cache_status_ex(DDS_DataWriter self,
        ref DDS_DataWriterCacheStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_datawriter_protocol_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_datawriter_protocol_status_ex(DDS_DataWriter self,
        ref DDS_DataWriterProtocolStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_matched_subscription_datawriter_protocol_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_matched_subscription_datawriter_protocol_status_ex(DDS_DataWriter self,
        ref DDS_DataWriterProtocolStatus status,
        in DDS_InstanceHandle_t subscription_handle,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_service_request_accepted_status_ex")]
    internal static extern DDS_ReturnCode_t
    get_service_request_accepted_status_ex(DDS_DataWriter self,
        ref DDS_ServiceRequestAcceptedStatus status,
        DDS_Boolean clear_change);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_liveliness_lost_statusT")]
    internal static extern DDS_ReturnCode_t
    set_liveliness_lost_statusT(DDS_DataWriter self,
        in DDS_LivelinessLostStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_offered_deadline_missed_statusT")]
    internal static extern DDS_ReturnCode_t
    set_offered_deadline_missed_statusT(DDS_DataWriter self,
        in DDS_OfferedDeadlineMissedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_offered_incompatible_qos_statusT")]
    internal static extern DDS_ReturnCode_t
    set_offered_incompatible_qos_statusT(DDS_DataWriter self,
        in DDS_OfferedIncompatibleQosStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_publication_matched_statusT")]
    internal static extern DDS_ReturnCode_t
    set_publication_matched_statusT(DDS_DataWriter self,
        in DDS_PublicationMatchedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_reliable_writer_cache_changed_statusT")]
    internal static extern DDS_ReturnCode_t
    set_reliable_writer_cache_changed_statusT(DDS_DataWriter self,
        in DDS_ReliableWriterCacheChangedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_reliable_reader_activity_changed_statusT")]
    internal static extern DDS_ReturnCode_t
    set_reliable_reader_activity_changed_statusT(DDS_DataWriter self,
        in DDS_ReliableReaderActivityChangedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_datawriter_cache_statusT")]
    internal static extern DDS_ReturnCode_t
    set_datawriter_cache_statusT(DDS_DataWriter self,
        in DDS_DataWriterCacheStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_datawriter_protocol_statusT")]
    internal static extern DDS_ReturnCode_t
    set_datawriter_protocol_statusT(DDS_DataWriter self,
        in DDS_DataWriterProtocolStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_matched_subscription_datawriter_protocol_statusT")]
    internal static extern DDS_ReturnCode_t
    set_matched_subscription_datawriter_protocol_statusT(DDS_DataWriter self,
        in DDS_DataWriterProtocolStatus status,
        in DDS_InstanceHandle_t subscription_handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_matched_subscription_datawriter_protocol_status_by_locatorT")]
    internal static extern DDS_ReturnCode_t
    set_matched_subscription_datawriter_protocol_status_by_locatorT(DDS_DataWriter self,
        in DDS_DataWriterProtocolStatus status,
        System.IntPtr locator);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_service_request_accepted_statusT")]
    internal static extern DDS_ReturnCode_t
    set_service_request_accepted_statusT(DDS_DataWriter self,
        in DDS_ServiceRequestAcceptedStatus status);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_qos")]
    internal static extern DDS_ReturnCode_t
    set_qos(DDS_DataWriter self,
        in DDS_DataWriterQos qos);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_qos_with_profile")]
    internal static extern DDS_ReturnCode_t
    set_qos_with_profile(DDS_DataWriter self,
        System.IntPtr library_name,
        System.IntPtr profile_name);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_qos")]
    internal static extern DDS_ReturnCode_t
    get_qos(DDS_DataWriter self,
        ref DDS_DataWriterQos qos);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_property")]
    internal static extern DDS_ReturnCode_t
    set_property(DDS_DataWriter self,
        System.IntPtr property_name,
        System.IntPtr value,
        DDS_Boolean propagate);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_listener")]
    internal static extern DDS_ReturnCode_t
    set_listener(DDS_DataWriter self,
        in DDS_DataWriterListener l,
        uint mask);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_listenerX")]
    internal static extern DDS_ReturnCode_t
    get_listenerX(DDS_DataWriter self,
        ref DDS_DataWriterListener listener);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_builtin_topic_key")]
    internal static extern DDS_ReturnCode_t
    get_builtin_topic_key(DDS_DataWriter self,
        System.IntPtr key);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_is_keyed")]
    internal static extern DDS_Boolean
    is_keyed(System.IntPtr key);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_flush")]
    internal static extern DDS_ReturnCode_t
    flush(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_call_listenerT")]
    internal static extern DDS_ReturnCode_t
    call_listenerT(DDS_DataWriter self,
        uint mask);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_take_discovery_snapshot")]
    internal static extern DDS_ReturnCode_t
    take_discovery_snapshot(DDS_DataWriter self,
        System.IntPtr file_name);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_allow_write_within_participant_ea")]
    internal static extern void
    allow_write_within_participant_ea(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_is_initialize_writer_loaned_sample")]
    internal static extern DDS_Boolean
    is_initialize_writer_loaned_sample(DDS_DataWriter self);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_key_value_untypedI")]
    internal static extern DDS_ReturnCode_t
    get_key_value_untypedI(DDS_DataWriter self,
        System.IntPtr key_holder,
        in DDS_InstanceHandle_t handle);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_lookup_instance_untypedI")]
    internal static extern DDS_InstanceHandle_t
    lookup_instance_untypedI(DDS_DataWriter self,
        System.IntPtr key_holder);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_get_session_sample_count")]
    internal static extern DDS_ReturnCode_t
    get_session_sample_count(DDS_DataWriter self,
        System.IntPtr count,
        int session_id);

    [DllImport("nddsc",
        CallingConvention = CallingConvention.Cdecl,
        EntryPoint = "DDS_DataWriter_set_listenerI")]
    internal static extern DDS_ReturnCode_t
    set_listenerI(DDS_DataWriter self,
        in DDS_DataWriterListener l,
        uint mask,
        RENLAREXBool logWarnEnable);
}
}
