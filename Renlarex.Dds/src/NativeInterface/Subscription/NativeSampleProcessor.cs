/*
 * Owns a native sample processor and attaches data readers to it, each with a managed handler that
 * receives their samples one at a time. The constructor converts the wait-set property into a
 * temporary native struct, creates the processor and wraps it. The struct is finalized on success
 * and on failure. Attached handlers stay in a dictionary keyed by reader until they are detached
 * or the processor is disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.NativeInterface.Subscription {
    internal sealed class NativeSampleProcessor : IDisposable {
        /// <summary>
        /// Holding each SampleHandler here keeps its forwarder, and the delegate behind the native
        /// function pointer, referenced while its reader is attached.
        /// </summary>
        private readonly ConcurrentDictionary<AnyDataReader, object> forwarders = 
            new ConcurrentDictionary<AnyDataReader, object>();

        internal DDS_SampleProcessor Handle { get; }

        internal NativeSampleProcessor(AsyncWaitSetProperty property) {
            DDS_AsyncWaitSetProperty_t nativeProperty;
            DDS_AsyncWaitSetProperty_t.initialize(out nativeProperty);
            try {
                property.ToNative(ref nativeProperty);
                IntPtr nativeIntPtr = ReturnCode.CheckResult(DDS_SampleProcessor.
                    @new(nativeProperty));
                try {
                    Handle = new DDS_SampleProcessor(nativeIntPtr,
                        (ptr) => {
                            return ReturnCode.IsOk(DDS_SampleProcessor.delete(ptr));
                        });
                    ReturnCode.CheckResult(Handle);
                    GC.SuppressFinalize(Handle);
                } catch (Exception) {
                    DDS_SampleProcessor.delete(nativeIntPtr);
                    throw;
                }
            } finally {
                DDS_AsyncWaitSetProperty_t.finalize(ref nativeProperty);
            }
        }

        internal void AttachDataReader<T>(DataReader<T> reader, 
            Action<LoanedSample<T>> handler) {

            var forwarder = new SampleHandler<T>(reader, handler);
            // The reader is attached before it is recorded, so a failed attach stores nothing.
            // Attaching the same reader again replaces its stored handler.
            ReturnCode.CheckResult(DDS_SampleProcessor.attach_reader(
                Handle, reader.Native.Handle, in forwarder.forwarder.nativeHandler));
            forwarders[reader] = forwarder;
        }
        internal void DetachDataReader(AnyDataReader reader) {
            // If the native detach throws, the handler stays recorded.
            ReturnCode.CheckResult(DDS_SampleProcessor.detach_reader(Handle, reader.Native.Handle));
            forwarders.TryRemove(reader, out var removed);
        }
        /**
        * Indicates whether this class has been intentionally closed.
        */
        public bool Disposed { get; private set; }

        /// <summary>
        /// Finalizes this instance.
        /// </summary>
        public void Dispose() {
            if (Disposed)
                return;
            // Disposal is refused while any attached reader is already disposed. The throw leaves
            // the processor undisposed, with its handle intact.
            if (forwarders.Any((entry) => entry.Key.Disposed)) {
                throw new InvalidOperationException(
                    "Cannot safely dispose SampleProcessor: it contains disposed readers");
            }
            if (Handle?.IsInvalid == false) {
                Handle.Dispose();
            }
            forwarders.Clear();
            Disposed = true;
        }
    }
}
