using System;

using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Utility
{
    /// <summary>
    /// Generates a PCAPNG file containing snapshots of RTPS messages sent and received by the middleware.
    /// </summary>
    public sealed class NetworkCapture : IDisposable
    {
        /// <summary>
        /// Enables network capture for all domain participants in the domain library.
        /// </summary>
        public static void Enable()
        {
            // Enabling capture is a global switch that must be on before any Start call.
            ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_enable_network_capture());
        }

        /// <summary>
        /// Disables network capture for all domain participants in the domain library.
        /// </summary>
        /// <remarks>
        /// This operation also stops any active network capture.
        /// </remarks>
        public static void Disable()
        {
            ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_disable_network_capture());
        }

        /// <summary>
        /// Sets the default network capture parameters.
        /// </summary>
        public static void SetDefaultParams(NetworkCaptureParams parameters)
        {
            // Initialize before ToNative and always finalize, even when conversion or the native
            // call throws, so native allocations in the struct are released.
            NDDS_Utility_NetworkCaptureParams_t.initialize(out var native);
            try
            {
                parameters.ToNative(ref native);
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_set_default_network_capture_params(native));
            }
            finally
            {
                NDDS_Utility_NetworkCaptureParams_t.finalize(ref native);
            }
        }

        /// <summary>
        /// Start a network capture operation to a file of the specified name.
        /// </summary>
        /// <param name="fileName">The full path to be used for the network capture file</param>
        public static NetworkCapture Start(string fileName)
        {
            // Start variants without a participant create a capture whose Dispose, Pause and
            // Resume use the global native calls.
            using (CString str = (CString)fileName.NotNull())
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_start_network_capture((IntPtr)str));
            }
            return new NetworkCapture(null);
        }

        /// <summary>
        /// Starts a network capture operation for a specified domain participant to a file of the specified name.
        /// </summary>
        /// <param name="participant">The participant to monitor</param>
        /// <param name="fileName">The full path to be used for the network capture file</param>
        public static NetworkCapture Start(DomainParticipant participant, string fileName)
        {
            // Arguments are checked before any native call, so a null fails before capture starts.
            fileName.NotNull();
            participant.NotNull();
            using (CString str = (CString)fileName)
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_start_network_capture_for_participant(participant.Native.Handle, (IntPtr)str));
            }
            // The participant is stored so that stop, pause and resume target the same participant
            // the capture began with.
            return new NetworkCapture(participant);
        }

        /// <summary>
        /// Starts a network capture operation to a file of the specified name, using the specified network capture parameters.
        /// </summary>
        /// <param name="fileName">The full path to be used for the network capture file</param>
        public static NetworkCapture Start(string fileName, NetworkCaptureParams parameters)
        {
            fileName.NotNull();
            parameters.NotNull();
            using (CString str = (CString)fileName)
            {
                // The params struct is initialized inside the using block so the file name stays
                // alive until the native call ends.
                NDDS_Utility_NetworkCaptureParams_t.initialize(out var native);
                try
                {
                    parameters.ToNative(ref native);
                    ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_start_network_capture_w_params((IntPtr)str, native));
                }
                finally
                {
                    NDDS_Utility_NetworkCaptureParams_t.finalize(ref native);
                }
            }
            return new NetworkCapture(null);
        }

        /// <summary>
        /// Start a network capture operation for a specified domain participant to a file of the specified name, using the specified network capture parameters.
        /// </summary>
        /// <param name="participant">The participant to monitor</param>
        /// <param name="fileName">The full path to be used for the network capture file</param>
        public static NetworkCapture Start(DomainParticipant participant, string fileName, NetworkCaptureParams parameters)
        {
            fileName.NotNull();
            participant.NotNull();
            parameters.NotNull();
            using (CString str = (CString)fileName)
            {
                NDDS_Utility_NetworkCaptureParams_t.initialize(out var native);
                try
                {
                    parameters.ToNative(ref native);
                    // If this throws, no NetworkCapture is returned, so there is nothing to
                    // Dispose.
                    ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_start_network_capture_w_params_for_participant(participant.Native.Handle, (IntPtr)str, native));
                }
                finally
                {
                    NDDS_Utility_NetworkCaptureParams_t.finalize(ref native);
                }
            }
            return new NetworkCapture(participant);
        }

        /// <summary>
        /// Stops the current network capture operation.
        /// </summary>
        public void Dispose()
        {
            // A null participant marks a capture started without one. Dispose can throw from
            // CheckResult, and calling it twice calls native stop twice.
            if (monitoredParticipant == null)
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_stop_network_capture());
            }
            else
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_stop_network_capture_for_participant(monitoredParticipant.Native.Handle));
            }
        }

        /// <summary>
        /// Pauses recording a network capture operation.
        /// </summary>
        public void Pause()
        {
            if (monitoredParticipant == null)
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_pause_network_capture());
            }
            else
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_pause_network_capture_for_participant(monitoredParticipant.Native.Handle));
            }
        }

        /// <summary>
        /// Resumes recording a network capture operation.
        /// </summary>
        public void Resume()
        {
            if (monitoredParticipant == null)
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_resume_network_capture());
            }
            else
            {
                ReturnCode.CheckResult(GlobalFunctions.NDDS_Utility_resume_network_capture_for_participant(monitoredParticipant.Native.Handle));
            }
        }

        /// <summary>
        /// Private, so instances come only from Start after the native start has succeeded.
        /// </summary>
        private NetworkCapture(DomainParticipant participant)
        {
            monitoredParticipant = participant;
        }

        private readonly DomainParticipant monitoredParticipant;
    }
}
