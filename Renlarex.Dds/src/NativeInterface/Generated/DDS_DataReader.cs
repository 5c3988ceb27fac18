using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal class DDS_DataReader : SafeHandle
    {
        private readonly Func<IntPtr, bool> deleteFunc;

        #region Native Methods
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_readcondition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_readcondition(DDS_DataReader self, uint sample_states, uint view_states, uint instance_states);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_readcondition_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_readcondition_w_params(DDS_DataReader self, in DDS_ReadConditionParams @params);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_querycondition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_querycondition(DDS_DataReader self, uint sample_states, uint view_states, uint instance_states, IntPtr query_expression, in DDS_StringSeq query_parameters);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_querycondition_w_params", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_querycondition_w_params(DDS_DataReader self, in DDS_QueryConditionParams @params);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_indexcondition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_indexcondition(DDS_DataReader self, uint sample_states, uint view_states, uint instance_states, IntPtr index_name, ref DDS_SampleInfo sample_info);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t create_index(DDS_DataReader self, IntPtr index_name, IntPtr compare_function);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_index(DDS_DataReader self, IntPtr index_name);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_correlation_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t create_correlation_index(DDS_DataReader self, IntPtr index_name);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_related_sample_identity_index", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t create_related_sample_identity_index(DDS_DataReader self, IntPtr index_name);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_readcondition", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_readcondition(DDS_DataReader self, IntPtr condition);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_contained_entities", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_contained_entities(DDS_DataReader self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_wait_for_historical_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t wait_for_historical_data(DDS_DataReader self, in DDS_Duration_t max_wait);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_sample_w_response", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_sample_w_response(DDS_DataReader self, in DDS_SampleInfo sample_info, in DDS_AckResponseData_t response_data);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_up_through_sample_w_response", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_up_through_sample_w_response(DDS_DataReader self, in DDS_SampleInfo sample_info, in DDS_AckResponseData_t response_data);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_all_w_response", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_all_w_response(DDS_DataReader self, in DDS_AckResponseData_t response_data);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_sample", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_sample(DDS_DataReader self, in DDS_SampleInfo sample_info);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_up_through_sample", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_up_through_sample(DDS_DataReader self, in DDS_SampleInfo sample_info);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_acknowledge_all", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t acknowledge_all(DDS_DataReader self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_last_publication_sequence_number", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_last_publication_sequence_number(DDS_DataReader self, in DDS_InstanceHandle_t publication_handle, int offset_mode, in DDS_SequenceNumber_t sequence_number);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_matched_publications", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_publications(DDS_DataReader self, ref DDS_InstanceHandleSeq publication_handles);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_is_matched_publication_alive", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t is_matched_publication_alive(DDS_DataReader self, ref DDS_Boolean is_alive, in DDS_InstanceHandle_t publication_handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_matched_publication_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_publication_data(DDS_DataReader self, ref DDS_PublicationBuiltinTopicData publication_data, in DDS_InstanceHandle_t publication_handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_matched_publication_participant_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_publication_participant_data(DDS_DataReader self, ref DDS_ParticipantBuiltinTopicData participant_data, in DDS_InstanceHandle_t publication_handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_topicdescription", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_topicdescription(DDS_DataReader self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_subscriber", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr get_subscriber(DDS_DataReader self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_sample_rejected_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_sample_rejected_status(DDS_DataReader self, ref DDS_SampleRejectedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_liveliness_changed_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_liveliness_changed_status(DDS_DataReader self, ref DDS_LivelinessChangedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_requested_deadline_missed_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_requested_deadline_missed_status(DDS_DataReader self, ref DDS_RequestedDeadlineMissedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_requested_incompatible_qos_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_requested_incompatible_qos_status(DDS_DataReader self, ref DDS_RequestedIncompatibleQosStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_subscription_matched_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_subscription_matched_status(DDS_DataReader self, ref DDS_SubscriptionMatchedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_sample_lost_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_sample_lost_status(DDS_DataReader self, ref DDS_SampleLostStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_datareader_cache_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareader_cache_status(DDS_DataReader self, ref DDS_DataReaderCacheStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_datareader_protocol_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareader_protocol_status(DDS_DataReader self, ref DDS_DataReaderProtocolStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_matched_publication_datareader_protocol_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_publication_datareader_protocol_status(DDS_DataReader self, ref DDS_DataReaderProtocolStatus status, in DDS_InstanceHandle_t publication_handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_sample_rejected_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_sample_rejected_status_ex(DDS_DataReader self, ref DDS_SampleRejectedStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_liveliness_changed_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_liveliness_changed_status_ex(DDS_DataReader self, ref DDS_LivelinessChangedStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_requested_deadline_missed_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_requested_deadline_missed_status_ex(DDS_DataReader self, ref DDS_RequestedDeadlineMissedStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_requested_incompatible_qos_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_requested_incompatible_qos_status_ex(DDS_DataReader self, ref DDS_RequestedIncompatibleQosStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_subscription_matched_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_subscription_matched_status_ex(DDS_DataReader self, ref DDS_SubscriptionMatchedStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_sample_lost_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_sample_lost_status_ex(DDS_DataReader self, ref DDS_SampleLostStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_datareader_cache_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareader_cache_status_ex(DDS_DataReader self, ref DDS_DataReaderCacheStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_datareader_protocol_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_datareader_protocol_status_ex(DDS_DataReader self, ref DDS_DataReaderProtocolStatus status, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_matched_publication_datareader_protocol_status_ex", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_publication_datareader_protocol_status_ex(DDS_DataReader self, ref DDS_DataReaderProtocolStatus status, in DDS_InstanceHandle_t publication_handle, DDS_Boolean clear_change);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_sample_rejected_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_sample_rejected_statusT(DDS_DataReader self, in DDS_SampleRejectedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_liveliness_changed_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_liveliness_changed_statusT(DDS_DataReader self, in DDS_LivelinessChangedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_requested_deadline_missed_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_requested_deadline_missed_statusT(DDS_DataReader self, in DDS_RequestedDeadlineMissedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_requested_incompatible_qos_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_requested_incompatible_qos_statusT(DDS_DataReader self, in DDS_RequestedIncompatibleQosStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_sample_lost_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_sample_lost_statusT(DDS_DataReader self, in DDS_SampleLostStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_subscription_matched_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_subscription_matched_statusT(DDS_DataReader self, in DDS_SubscriptionMatchedStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_datareader_cache_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_datareader_cache_statusT(DDS_DataReader self, in DDS_DataReaderCacheStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_datareader_protocol_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_datareader_protocol_statusT(DDS_DataReader self, in DDS_DataReaderProtocolStatus status);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_matched_publication_datareader_protocol_statusT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_matched_publication_datareader_protocol_statusT(DDS_DataReader self, in DDS_DataReaderProtocolStatus status, in DDS_InstanceHandle_t publication_handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_qos(DDS_DataReader self, in DDS_DataReaderQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_qos_with_profile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_qos_with_profile(DDS_DataReader self, IntPtr library_name, IntPtr profile_name);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_qos", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_qos(DDS_DataReader self, ref DDS_DataReaderQos qos);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_property", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_property(DDS_DataReader self, IntPtr property_name, IntPtr value, DDS_Boolean propagate);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_listener", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_listener(DDS_DataReader self, in DDS_DataReaderListener l, uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_listenerX", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_listenerX(DDS_DataReader self, ref DDS_DataReaderListener listener);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_builtin_topic_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_builtin_topic_key(DDS_DataReader self, IntPtr key);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_is_keyed", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_keyed(IntPtr key);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_call_listenerT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t call_listenerT(DDS_DataReader self, uint mask);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_add_remote_writer_queue", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t add_remote_writer_queue(DDS_DataReader self, IntPtr queue_writer_guid, in DDS_DataWriterQos datawriter_qos);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_assert_remote_writer_queue", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t assert_remote_writer_queue(DDS_DataReader self, IntPtr queue_writer_guid, in DDS_DataWriterQos datawriter_qos);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_remote_writer_queue", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_remote_writer_queue(DDS_DataReader self, IntPtr queue_writer_guid);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_create_topic_query", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_topic_query(DDS_DataReader self, in DDS_TopicQuerySelection selection);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_topic_query", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_topic_query(DDS_DataReader self, IntPtr query);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_lookup_topic_query", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr lookup_topic_query(DDS_DataReader self, IntPtr guid);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_all_topic_queries", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_all_topic_queries(DDS_DataReader self, ref DDS_TopicQuerySeq topic_queries);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_take_discovery_snapshot", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t take_discovery_snapshot(DDS_DataReader self, IntPtr file_name);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t read_or_take_untypedI(DDS_DataReader self, ref DDS_Boolean is_loan, IntPtr received_data, IntPtr data_count, ref DDS_SampleInfoSeq info_seq, int data_seq_len, int data_seq_max_len, DDS_Boolean data_seq_has_ownership, IntPtr data_seq_contiguous_buffer_for_copy, int data_size, int max_samples, uint sample_states, uint view_states, uint instance_states, DDS_Boolean take);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_return_loan_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t return_loan_untypedI(DDS_DataReader self, IntPtr received_data, ref DDS_SampleInfoSeq info_seq);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_key_value_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_key_value_untypedI(DDS_DataReader self, IntPtr key_holder, in DDS_InstanceHandle_t handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_lookup_instance_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_InstanceHandle_t lookup_instance_untypedI(DDS_DataReader self, IntPtr key_holder);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_set_listenerI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t set_listenerI(DDS_DataReader self, in DDS_DataReaderListener l, uint mask, RENLAREXBool logWarnEnable);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_delete_all_remote_writer_queues", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t delete_all_remote_writer_queues(DDS_DataReader self);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_announce_topic_query", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t announce_topic_query(DDS_DataReader self, DDS_TopicQuery topic_query, in DDS_TopicQuerySelection selection);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_get_all_read_conditions", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_all_read_conditions(DDS_DataReader self, ref DDS_ReadConditionSeq read_conditions);

        [DllImport("nddsc", EntryPoint = "DDS_DataReader_initialize_service_request_for_topic_query", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t initialize_service_request_for_topic_query(DDS_DataReader self, ref DDS_ServiceRequest serviceRequest, DDS_TopicQuery topicQuery, in DDS_TopicQuerySelection selection);

        #endregion

        public DDS_DataReader(IntPtr nativePtr, Func<IntPtr, bool> deleteFunc)
            : base(nativePtr, ownsHandle: true)
        {
            this.deleteFunc = deleteFunc;
        }

        #region Generated methods

        #region SafeHandle

        internal IntPtr Ptr => handle;

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            bool retVal = deleteFunc(handle);
            handle = IntPtr.Zero;
            return retVal;
        }
        #endregion

        #endregion
    }
}
