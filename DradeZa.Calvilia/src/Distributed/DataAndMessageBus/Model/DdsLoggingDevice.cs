/*
 * Maps DDS logging to the logging manager and exposes an event for bus network errors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    [ExcludeFromCodeCoverage] //just a mapping layer
    internal sealed class DdsLoggingDevice
    {
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// Builds a new device on every call; it does not hand out a shared instance.
        /// </summary>
        public static DdsLoggingDevice GetInstance(ILoggingManager loggingManager, bool isDebug = false)
        {
            return new DdsLoggingDevice();
        }
    }
}
