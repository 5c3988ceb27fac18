/*
 * Defines two flag enums of logging levels and binds a native logger call that redirects logger
 * output to a device pointer.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.NativeInterface.Config
{
    /// <summary>
    /// SILENCE is zero, the empty set; every other value is one bit, so ERROR|WARNING yields 0x18.
    /// </summary>
    [Flags]
    internal enum SyslogBits : int
    {
        SILENCE = 0x00000000,
        EMERGENCY = 0x00000001,
        ALERT = 0x00000002,
        CRITICAL = 0x00000004,
        ERROR = 0x00000008,
        WARNING = 0x00000010,
        NOTICE = 0x00000020,
        INFORMATIONAL = 0x00000040,
        DEBUG = 0x00000080,
    };

    /// <summary>
    /// The bits skip 0x40, so CONTENT sits at 0x80 and differs from SyslogBits.DEBUG only by enum
    /// type.
    /// </summary>
    [Flags]
    internal enum LogBits
    {
        SILENCE = 0x00000000,
        FATALERROR = 0x00000001,
        EXCEPTION = 0x00000002,
        WARN = 0x00000004,
        LOCAL = 0x00000008,
        REMOTE = 0x00000010,
        PERIODIC = 0x00000020,
        CONTENT = 0x00000080,
    }

    internal static class NDDS_Config_LoggerExt
    {
        /// <summary>
        /// Passes the logger by value and the device as a raw pointer, returning a DDS_Boolean.
        /// </summary>
        [DllImport("nddsc",
                   EntryPoint = "NDDS_Config_Logger_set_output_device",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern DDS_Boolean set_output_device_ptr(Renlarex.Dds.NativeInterface.Generated.NDDS_Config_Logger self, IntPtr device);
    }
}
