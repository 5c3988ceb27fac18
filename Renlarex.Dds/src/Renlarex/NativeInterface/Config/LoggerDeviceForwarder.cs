using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.NativeInterface.Config
{
    /// <summary>
    /// Redirects the native device callbacks to managed callbacks.
    /// </summary>
    internal class LoggerDeviceForwarder : IDisposable
    {
        /// <summary>
        /// Returns by reference, so assignments to fields such as write and close change the native
        /// struct itself rather than a copy.
        /// </summary>
        public ref NDDS_Config_LoggerDevice Device { get => ref devicePtr.Value; }

        /// <summary>
        /// Pointer to a native logger device that forwards callbacks to managed code.
        ///
        /// This pointer is initialized when <see cref="LoggerDeviceForwarder"/> is constructed and
        /// is freed by <see cref="Dispose"/>.
        /// </summary>
        private UniquePtr<NDDS_Config_LoggerDevice> devicePtr = UniquePtr<NDDS_Config_LoggerDevice>.New();

        /// <summary>
        /// Reference to a <see cref="LogMessageCallback"/>.
        ///
        /// The field keeps the delegate alive while native code holds its function pointer.
        /// </summary>
        private readonly LogMessageCallback logMessageDelegate;

        /// <summary>
        /// Reference to a <see cref="CloseCallback"/>.
        ///
        /// The field keeps the delegate alive while native code holds its function pointer.
        /// </summary>
        private readonly CloseCallback closeDelegate;

        /// <summary>
        /// Initializes a forwarder, which is also a logger device.
        /// </summary>
        public LoggerDeviceForwarder()
        {
            // The delegates are stored in fields before their function pointers are taken. Without
            // that, the collector could reclaim them while native code still calls them.
            logMessageDelegate = OnLogMessageCallback;
            closeDelegate = OnCloseCallback;

            // Only the write and close slots are filled; the other fields keep whatever
            // UniquePtr.New gave them.
            Device.write = Marshal.GetFunctionPointerForDelegate(logMessageDelegate);
            Device.close = Marshal.GetFunctionPointerForDelegate(closeDelegate);
        }

        /// <summary>
        /// Called when a log message is received.
        /// Forwards the message to a managed logger.
        /// </summary>
        private void OnLogMessageCallback(ref NDDS_Config_LoggerDevice device, ref NDDS_Config_LogMessage message)
        {
            // This runs on whatever thread native code logs from, so handlers of
            // InvokeMessageLogged must tolerate that.
            var logger = Renlarex.Config.Logger.Instance;
            // Level and facility are cast directly, which relies on the managed enum values
            // matching the native numbers.
            var logMessage = new Renlarex.Config.LogMessage(
                StringHelper.FromNative(message.text),
                (Renlarex.Config.LogLevel)message.level,
                message.is_security_message.FromNative(),
                message.message_id,
                message.timestamp.FromNative(),
                (Renlarex.Config.LogFacility)message.facility);
            logger.InvokeMessageLogged(logMessage);
        }

        /// <summary>
        /// Called after the logger is set to <c>nullptr</c> or a different logger is set.
        /// </summary>
        private void OnCloseCallback(ref NDDS_Config_LoggerDevice _)
        {
            // This operation should do nothing.
        }

        /// <summary>
        /// Frees the device pointer.
        /// </summary>
        public void Dispose()
        {
            // After this, the device memory is gone, so the device must no longer be installed in
            // native code.
            devicePtr.Dispose();
        }

        /// <summary>
        /// Called by native when a log message is written.
        /// </summary>
        /// <param name="device">Log device</param>
        /// <param name="message">The log message</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LogMessageCallback(
            ref NDDS_Config_LoggerDevice device,
            ref NDDS_Config_LogMessage message);

        /// <summary>
        /// Called by native after the logger is set to nullptr or a different logger is set.
        /// </summary>
        /// <param name="device">Log device</param>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void CloseCallback(ref NDDS_Config_LoggerDevice device);
    }
}
