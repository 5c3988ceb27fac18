/*
 * Thin managed front for a native sample processor built from an AsyncWaitSetProperty, with the
 * default property when none is given. Readers are attached with a per-sample handler and later
 * detached. Dispose passes straight to the native processor.
 */
using System;

using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Subscription {
    public sealed class SampleProcessor : IDisposable {
        public SampleProcessor() : this(AsyncWaitSetProperty.Default) { }

        public SampleProcessor(AsyncWaitSetProperty property) {
            Native = new NativeSampleProcessor(property.NotNull());
        }

        /// <summary>
        /// Both the reader and the handler go through NotNull before reaching the native processor.
        /// </summary>
        public void AttachDataReader<T>(DataReader<T> reader, Action<LoanedSample<T>> handler) {
            Native.AttachDataReader(reader.NotNull(), handler.NotNull());
        }

        public void DetachDataReader(AnyDataReader reader) {
            Native.DetachDataReader(reader.NotNull());
        }

        internal NativeSampleProcessor Native { get; }

        public void Dispose() => Native.Dispose();
    }
}
