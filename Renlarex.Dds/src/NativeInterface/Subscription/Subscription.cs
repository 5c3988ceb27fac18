/*
 * Declares P/Invoke entry points for reading or taking samples and creating data readers, plus a
 * callback interface for per-sample delivery. All six read_or_take variants share a leading block:
 * three out values written by the native call, info_seq updated in place, then a description of
 * the caller's data sequence (length, maximum length, ownership, contiguous buffer, element size)
 * and max_samples. They differ only in how samples are selected: by state masks, by one instance
 * handle, by the instance after previous_handle, or through a read condition. The trailing take
 * flag chooses between taking and reading.
 */
namespace Renlarex.Dds.NativeInterface.Subscription
{
    using System;
    using System.Runtime.InteropServices;
    using global::Renlarex.Dds.NativeInterface.Generated;
    using global::Renlarex.Dds.NativeInterface.Helpers;
    using System.Runtime.CompilerServices;

    internal static class DDS_DataReaderExt
    {
        /// <summary>
        /// The out parameters need no initialization by the caller; received_data and data_count
        /// describe the returned samples together, and info_seq is updated through ref in the same
        /// call.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            int sample_states,
            int view_states,
            int instance_states,
            DDS_Boolean take);

        /// <summary>
        /// Adds a specific instance handle, passed read-only with `in`, and a topic_query_guid
        /// pointer; only this variant carries topic_query_guid.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_instance_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_instance_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            in DDS_InstanceHandle_t handle,
            IntPtr topic_query_guid,
            int sample_states,
            int view_states,
            int instance_states,
            DDS_Boolean take);

        /// <summary>
        /// Selects the instance that follows previous_handle instead of a fixed instance, and has
        /// no topic_query_guid argument.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_next_instance_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_next_instance_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            in DDS_InstanceHandle_t previous_handle,
            int sample_states,
            int view_states,
            int instance_states,
            DDS_Boolean take);

        /// <summary>
        /// The condition takes the place of the three state masks, so selection comes entirely from
        /// the condition.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_w_condition_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_w_condition_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            DDS_ReadCondition condition,
            DDS_Boolean take);

        /// <summary>
        /// Combines a fixed instance handle with a read condition; no state masks are passed.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_instance_w_condition_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_instance_w_condition_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            in DDS_InstanceHandle_t handle,
            DDS_ReadCondition condition,
            DDS_Boolean take);

        /// <summary>
        /// Combines the instance after previous_handle with a read condition, mirroring
        /// read_or_take_next_instance_untypedI without its state masks.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataReader_read_or_take_next_instance_w_condition_untypedI", CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_ReturnCode_t read_or_take_next_instance_w_condition_untypedI(
            DDS_DataReader self,
            out DDS_Boolean is_loan,
            out IntPtr received_data,
            out int data_count,
            ref DDS_SampleInfoSeq info_seq,
            int data_seq_len,
            int data_seq_max_len,
            DDS_Boolean data_seq_has_ownership,
            IntPtr data_seq_contiguous_buffer_for_copy,
            int data_size,
            int max_samples,
            in DDS_InstanceHandle_t previous_handle,
            DDS_ReadCondition condition,
            DDS_Boolean take);
    }

    internal static class DDS_SubscriberExt
    {
        /// <summary>
        /// Takes a DDS_TopicDescription rather than the DDS_Topic used by the writer-side call, and
        /// returns the raw native reader as an IntPtr.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareader", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datareader(
            DDS_Subscriber self,
            DDS_TopicDescription topic,
            in DDS_DataReaderQos qos,
            IntPtr listener,
            uint mask);

        /// <summary>
        /// need_enable is passed by ref so the native call can change it; read it after the call
        /// returns.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Subscriber_create_datareader_disabledI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datareader_disabledI(
            DDS_Subscriber self,
            ref DDS_Boolean need_enable,
            DDS_TopicDescription topic,
            in DDS_DataReaderQos qos,
            IntPtr listener,
            uint mask);
    }

    /// <summary>
    /// Receives each sample as a raw native pointer, with its DDS_SampleInfo passed by ref so the
    /// struct is not copied for each call.
    /// </summary>
    internal interface ISampleHandler
    {
        void SampleAvailable(IntPtr data, ref DDS_SampleInfo info);
    }
}
