/*
 * Declares two C-calling-convention imports from the native nddsc library and combines them to
 * fetch the pointer of the logger's current output device.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Skips the runtime's unmanaged-code permission stack walk on each call into these imports.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class UnsafeNativeMethods
    {
        const string API_DLL = "nddsc";

        [DllImport(API_DLL, EntryPoint = "NDDS_Config_Logger_get_instance", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Logger_get_instance();

        [DllImport(API_DLL, EntryPoint = "NDDS_Config_Logger_get_output_device", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr NDDS_Config_Logger_get_output_device(IntPtr instance);

        #region Helper Methods

        /// <summary>
        /// Fetches the logger instance first, because the output-device call takes it as its
        /// argument, then hands the device pointer back to the caller unchanged.
        /// </summary>
        internal static IntPtr GetLoggerDevice()
        {
            var loggerInstance = NDDS_Config_Logger_get_instance();
            var oldDevice = NDDS_Config_Logger_get_output_device(loggerInstance);
            return oldDevice;
        }

        #endregion
    }
}
