// Missing piece of the vendored DDS library: the managed side of the native logger. Handlers of
// MessageLogged receive every message the native logger writes while at least one handler is
// attached; verbosity and print format are set on the native logger.
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.NativeInterface.Config;

namespace Renlarex.Config
{
    /// <summary>Severity of a logged message, numbered as the native levels.</summary>
    public enum LogLevel
    {
        Exception = 0,
        Error = 1,
        Warning = 2,
        StatusLocal = 3,
        StatusRemote = 4,
        Debug = 5,
    }

    /// <summary>Source of a logged message, numbered as the native facilities.</summary>
    public enum LogFacility
    {
        User = 1,
        SecurityEvent = 10,
        Service = 22,
        Middleware = 23,
    }

    /// <summary>Which messages are written, numbered as the native verbosities.</summary>
    public enum Verbosity
    {
        Silent = 0,
        Error = 1,
        Warning = 2,
        StatusAll = 3,
        StatusLocal = 4,
        StatusRemote = 5,
    }

    /// <summary>Area of the middleware a verbosity applies to, numbered as the native categories.</summary>
    public enum LogCategory
    {
        Platform = 0,
        Communication = 1,
        Database = 2,
        Entities = 3,
        Api = 4,
        Discovery = 5,
        Security = 6,
        User = 7,
        All = 8,
    }

    /// <summary>Layout of the written messages; only the native default is known here.</summary>
    public enum PrintFormat
    {
        Default = 0,
    }

    /// <summary>One message written by the native logger.</summary>
    public sealed class LogMessage
    {
        internal LogMessage(string message, LogLevel logLevel, bool isSecurityMessage, uint messageId, Omg.Dds.Core.Duration timestamp, LogFacility facility)
        {
            Message = message;
            LogLevel = logLevel;
            IsSecurityMessage = isSecurityMessage;
            MessageId = messageId;
            Timestamp = timestamp;
            Facility = facility;
        }

        public string Message { get; }

        public LogLevel LogLevel { get; }

        public bool IsSecurityMessage { get; }

        public uint MessageId { get; }

        public Omg.Dds.Core.Duration Timestamp { get; }

        public LogFacility Facility { get; }

        public override string ToString() => $"[{LogLevel}] {Message}";
    }

    public sealed class Logger
    {
        private readonly object sync = new object();

        private Action<LogMessage> messageLogged;

        private LoggerDeviceForwarder device;

        private Logger()
        {
        }

        public static Logger Instance { get; } = new Logger();

        private static NDDS_Config_Logger Native => (NDDS_Config_Logger)NDDS_Config_Logger.get_instance();

        /// <summary>
        /// Raised for each message the native logger writes. The managed device is installed in
        /// the native logger with the first handler and removed with the last.
        /// </summary>
        public event Action<LogMessage> MessageLogged
        {
            add
            {
                lock (sync)
                {
                    if (messageLogged == null)
                    {
                        device = new LoggerDeviceForwarder();
                        NDDS_Config_LoggerExt.set_output_device_ptr(Native, DevicePointer(device)).CheckResult();
                    }
                    messageLogged += value;
                }
            }
            remove
            {
                lock (sync)
                {
                    messageLogged -= value;
                    if (messageLogged == null && device != null)
                    {
                        RemoveDevice();
                    }
                }
            }
        }

        /// <summary>Sets the verbosity of one category, or of all with LogCategory.All.</summary>
        public void SetVerbosity(Verbosity verbosity, LogCategory category)
        {
            NDDS_Config_Logger.set_verbosity_by_category(Native, (NDDS_Config_LogCategory)category, (NDDS_Config_LogVerbosity)verbosity);
        }

        public void SetVerbosity(Verbosity verbosity)
        {
            NDDS_Config_Logger.set_verbosity(Native, (NDDS_Config_LogVerbosity)verbosity);
        }

        public PrintFormat GetPrintFormat()
        {
            return (PrintFormat)NDDS_Config_Logger.get_print_format(Native);
        }

        internal void InvokeMessageLogged(LogMessage message)
        {
            messageLogged?.Invoke(message);
        }

        /// <summary>Removes the managed device; handlers are dropped.</summary>
        internal void DisposeInternal()
        {
            lock (sync)
            {
                messageLogged = null;
                if (device != null)
                {
                    RemoveDevice();
                }
            }
        }

        private static unsafe IntPtr DevicePointer(LoggerDeviceForwarder forwarder)
        {
            return (IntPtr)System.Runtime.CompilerServices.Unsafe.AsPointer(ref forwarder.Device);
        }

        private void RemoveDevice()
        {
            NDDS_Config_LoggerExt.set_output_device_ptr(Native, IntPtr.Zero);
            device.Dispose();
            device = null;
        }
    }
}
