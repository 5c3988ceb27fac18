/*
 * Declares P/Invoke entry points into the native C library for writing, disposing, registering and
 * unregistering instances and for creating data writers. Every sample argument is an untyped
 * IntPtr, so callers must marshal the sample to native memory before the call. Most operations
 * come in pairs: one takes an instance handle passed read-only with `in`, the other takes a
 * DDS_WriteParams_t by ref that the native side may update. Writer creation returns the raw native
 * writer as an IntPtr.
 */
namespace Renlarex.Dds.NativeInterface.Publication
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using global::Renlarex.Dds.NativeInterface.Generated;
    using global::Renlarex.Dds.NativeInterface.Helpers;

    internal static class DDS_DataWriterExt
    {
        /// <summary>
        /// The `in` modifier passes the handle by reference without copying it, and the native side
        /// cannot change the caller's value through it.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_write_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t write_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr writer_info,
            IntPtr data,
            in DDS_InstanceHandle_t handle);

        /// <summary>
        /// Because parameters is ref, the native call may write fields back into the caller's
        /// struct, so the argument must be a variable the caller can read after the call.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_write_w_params_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t write_w_params_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr data,
            ref DDS_WriteParams_t parameters);

        /// <summary>
        /// Same argument order as write_untyped_generalI, so both can be driven by the same
        /// marshaled sample and handle.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_dispose_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t dispose_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr writer_info,
            IntPtr data,
            in DDS_InstanceHandle_t handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_dispose_w_params_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t dispose_w_params_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr data,
            ref DDS_WriteParams_t parameters);

        /// <summary>
        /// Returns the instance handle itself rather than a DDS_ReturnCode_t, so there is no return
        /// code to check here.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_register_instance_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_InstanceHandle_t register_instance_untypedI(
            DDS_DataWriter self,
            IntPtr data);

        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_register_instance_w_params_untypedI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_InstanceHandle_t register_instance_w_params_untypedI(
            DDS_DataWriter self,
            IntPtr data,
            ref DDS_WriteParams_t parameters);

        /// <summary>
        /// Unlike write and dispose, this variant takes no writer_info pointer between the reader
        /// handle and the data.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_unregister_instance_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unregister_instance_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr data,
            in DDS_InstanceHandle_t handle);

        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_unregister_instance_w_params_untyped_generalI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t unregister_instance_w_params_untyped_generalI(
            DDS_DataWriter self,
            IntPtr remote_reader_handle,
            IntPtr data,
            ref DDS_WriteParams_t parameters);

        /// <summary>
        /// status is filled in through ref, while locator is only read.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_DataWriter_get_matched_subscription_datawriter_protocol_status_by_locator", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_ReturnCode_t get_matched_subscription_datawriter_protocol_status_by_locator(
            DDS_DataWriter self,
            ref DDS_DataWriterProtocolStatus status,
            in DDS_Locator_t locator);
    }

    internal static class DDS_PublisherExt
    {
        /// <summary>
        /// mask is a bit set passed alongside the listener pointer; the listener is a raw native
        /// pointer, not a managed delegate.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datawriter(
            DDS_Publisher self,
            DDS_Topic topic,
            in DDS_DataWriterQos qos,
            IntPtr listener,
            uint mask);

        /// <summary>
        /// need_enable is passed by ref so the native call can change it, and the caller reads it
        /// after the call returns.
        /// </summary>
        [DllImport("nddsc", EntryPoint = "DDS_Publisher_create_datawriter_disabledI", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr create_datawriter_disabledI(
            DDS_Publisher self,
            ref DDS_Boolean need_enable,
            DDS_Topic topic,
            in DDS_DataWriterQos qos,
            IntPtr listener,
            uint mask);
    }
}
