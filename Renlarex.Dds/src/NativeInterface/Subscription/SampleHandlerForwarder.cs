/*
 * Exposes an ISampleHandler to native code as a DDS_SampleHandler whose on_new_sample entry calls
 * back into it.
 */
using System;
using System.Runtime.InteropServices;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.NativeInterface;

namespace Renlarex.Dds.NativeInterface.Subscription {
    internal class SampleHandlerForwarder {
        internal DDS_SampleHandler nativeHandler;
        private readonly NewSampleCallback newSampleDelegate;
        private readonly ISampleHandler callback;

        internal SampleHandlerForwarder(ISampleHandler callback) {
            this.callback = callback;

            // The delegate is stored in a field so it stays referenced as long as this forwarder,
            // since native code holds only its function pointer.
            newSampleDelegate = OnNewSampleCallback;
            nativeHandler.on_new_sample = Marshal.GetFunctionPointerForDelegate(newSampleDelegate);
        }

        private void OnNewSampleCallback(IntPtr handlerData, IntPtr sampleData,
            ref DDS_SampleInfo sampleInfo) {
            // Exceptions are logged here rather than passed back to the native caller. handlerData
            // is ignored.
            try {
                callback.SampleAvailable(sampleData, ref sampleInfo);
            } catch (Exception e) {
                Config.Log.Error(e, "An exception was thrown");
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void NewSampleCallback(IntPtr handlerData,
            IntPtr sampleData, ref DDS_SampleInfo sampleInfo);
    }
}
