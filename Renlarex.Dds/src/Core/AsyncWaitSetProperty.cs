using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Generated = Renlarex.Dds.NativeInterface.Generated;
using Helpers = Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// QoS policy for configuring asynchronous operations related to a <see cref="WaitSetProperty"/>.
    /// </summary>
    /// <remarks>
    /// Topics:
    ///
    /// * <see cref="AsyncWaitSet"/>
    /// * <see cref="WaitSetProperty"/>
    /// * <see cref="AsyncWaitSetPropertyBuilder"/>
    /// </remarks>
    public sealed class AsyncWaitSetProperty : IEquatable<AsyncWaitSetProperty>
    {
        /// <summary>
        /// All values are held in a private builder that is never handed out, so the public getters
        /// give a read-only view of it.
        /// </summary>
        private readonly AsyncWaitSetPropertyBuilder data;

        /// <summary>
        /// Wait set property to be used by the <see cref="AsyncWaitSet"/> to manage, validate,
        /// and propagate conditions.
        /// </summary>
        public WaitSetProperty WaitsetProperty { get => this.data.WaitsetProperty; }

        /// <summary>
        /// The number of threads to create for the thread pool.
        /// </summary>
        public uint ThreadPoolSize { get => this.data.ThreadPoolSize; }

        /// <summary>
        /// The settings for the threads created by the thread pool.
        /// </summary>
        public Policy.ThreadSettings ThreadSettings { get => this.data.ThreadSettings; }

        /// <summary>
        /// The name prefix for the threads created by the thread pool.
        /// </summary>
        public string ThreadNamePrefix { get => this.data.ThreadNamePrefix; }

        /// <summary>
        /// The timeout the <see cref="AsyncWaitSet"/> uses when waiting for new data.
        /// </summary>
        public Omg.Dds.Core.Duration WaitTimeout { get => this.data.WaitTimeout; }

        /// <summary>
        /// Dispatch level for scheduling the processing of events.
        /// </summary>
        public int Level { get => this.data.Level; }

        /// <summary>
        /// The default value of <see cref="AsyncWaitSetProperty"/>.
        /// </summary>
        public static AsyncWaitSetProperty Default { get; } = CreateDefault();

        /// <summary>
        /// Builds the default from the native library's initial values. The struct is initialized,
        /// converted into a managed instance, and finalized in the finally block even if conversion
        /// throws. The constructor must therefore read everything it needs before finalize runs.
        /// </summary>
        private static AsyncWaitSetProperty CreateDefault()
        {
            Generated::DDS_AsyncWaitSetProperty_t native;
            Generated::DDS_AsyncWaitSetProperty_t.initialize(out native);
            try
            {
                return new AsyncWaitSetProperty(ref native);
            }
            finally
            {
                Generated::DDS_AsyncWaitSetProperty_t.finalize(ref native);
            }
        }

        internal
        AsyncWaitSetProperty(AsyncWaitSetPropertyBuilder data)
        {
            // Cloning keeps later changes to the caller's builder from reaching this instance.
            this.data = data.Clone();
        }

        internal
        AsyncWaitSetProperty(ref Generated::DDS_AsyncWaitSetProperty_t native)
        {
            this.data = new AsyncWaitSetPropertyBuilder()
            {
                WaitsetProperty = new WaitSetProperty(ref native.waitset_property),
                ThreadPoolSize = native.thread_pool_size,
                ThreadSettings = new Renlarex.Dds.Core.Policy.ThreadSettings(ref native.thread_settings),
                ThreadNamePrefix = Helpers::StringHelper.FromNative(native.thread_name_prefix),
                WaitTimeout = Helpers::GlobalHelpers.FromNative(native.wait_timeout),
                Level = native.level
            };
        }

        /// <summary>
        /// Create a copy of this instance with the modifications from the action.
        /// </summary>
        public
        AsyncWaitSetProperty With(Action<AsyncWaitSetPropertyBuilder> build)
        {
            // The action edits a clone, so this instance stays unchanged and can remain a shared
            // value such as Default.
            AsyncWaitSetPropertyBuilder copyOfData = data.Clone();

            build(copyOfData);

            return copyOfData.Build();
        }

        /// <summary>
        /// Overwrites each field of a struct that the caller passes by ref. This method neither
        /// initializes nor finalizes that struct.
        /// </summary>
        internal
        void ToNative(ref Generated::DDS_AsyncWaitSetProperty_t native)
        {
            this.WaitsetProperty.ToNative(ref native.waitset_property);
            native.thread_pool_size = this.ThreadPoolSize;
            this.ThreadSettings.ToNative(ref native.thread_settings);
            Helpers::StringHelper.ToNative(this.ThreadNamePrefix, ref native.thread_name_prefix);
            Helpers::GlobalHelpers.ToNative(this.WaitTimeout, ref native.wait_timeout);
            native.level = this.Level;
        }

        /// <summary>
        /// Hashes the same six fields that Equals compares. A field added to one must also be added
        /// to the other, or equal instances could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.WaitsetProperty);
            hash.Add(this.ThreadPoolSize);
            hash.Add(this.ThreadSettings);
            hash.Add(this.ThreadNamePrefix);
            hash.Add(this.WaitTimeout);
            hash.Add(this.Level);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            // An argument of any other type becomes null here and so compares unequal.
            return this.Equals(other as AsyncWaitSetProperty);
        }

        public bool Equals(AsyncWaitSetProperty other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return this.WaitsetProperty.Equals(other.WaitsetProperty)
                && this.ThreadPoolSize == other.ThreadPoolSize
                && this.ThreadSettings.Equals(other.ThreadSettings)
                && this.ThreadNamePrefix == other.ThreadNamePrefix
                && this.WaitTimeout.Equals(other.WaitTimeout)
                && this.Level == other.Level;
        }
    }
}
