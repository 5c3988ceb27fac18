using System.Runtime.InteropServices;
using System.Security;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Skips the runtime's security stack walk on every native call into the RENLAREX C library.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class UnsafeNativeMethods
    {
        // Cannot us renlarex.dds.log.LoggerDevice as RENLAREX does not open up to an IEnumerable like we need.

        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr NDDS_Config_Logger_get_instance();

        [DllImport("nddsc", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr NDDS_Config_Logger_get_output_device(System.IntPtr instance);

        /// <summary>
        /// Fetches the native logger singleton first and then reads its output device from it, so
        /// the two calls must stay in this order.
        /// </summary>
        internal static System.IntPtr GetLoggerDevice()
        {
            // see https://community.renlarex.com/kb/how-do-i-disable-renlarex-logging
            var resultInstance = NDDS_Config_Logger_get_instance();
            var resultOutputDevice = NDDS_Config_Logger_get_output_device(resultInstance);

            return resultOutputDevice;
        }
    }
}
