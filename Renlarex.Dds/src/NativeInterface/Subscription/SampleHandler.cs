/*
 * Adapts a managed per-sample handler to ISampleHandler for one typed reader.
 */
using System;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.NativeInterface.Subscription {
    internal class SampleHandler<T> : ISampleHandler {

        internal SampleHandlerForwarder forwarder;
        private readonly DataReader<T> reader;

        internal SampleHandler(DataReader<T> reader, Action<LoanedSample<T>> handler) {
            this.handler = handler;
            this.reader = reader;
            forwarder = new SampleHandlerForwarder(this);
        }
        private readonly Action<LoanedSample<T>> handler;

        /// <summary>
        /// Converts the native sample pointer with the reader's ManagedSampleProvider, pairs it
        /// with the info in a LoanedSample, and calls the handler. Exceptions pass to the caller.
        /// </summary>
        public void SampleAvailable(IntPtr data, ref DDS_SampleInfo info) {
            var sample = new LoanedSample<T>((T) reader.Native.ManagedSampleProvider(data), ref info);
            handler(sample);
        }
    }
}
