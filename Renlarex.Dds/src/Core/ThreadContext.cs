namespace Renlarex.Dds.Core
{
    using System;
    using NativeInterface.Generated;
    using Domain;

    /// <summary>
    /// Provides control over when and how the calling thread releases thread-specific
    /// storage.
    /// </summary>
    /// <remarks>
    /// Provides scoped, context-based memory management for thread-specific storage in
    /// RENLAREX Connext (RENLAREX Connext C memory manager). Context-based memory management
    /// controls when and how storage is claimed and reclaimed for thread-specific storage.
    /// <para>
    /// RENLAREX Connext uses storage attached to the calling thread's TSS (thread-specific
    /// storage) for data types such as strings. Context-based memory management changes
    /// when this storage is acquired and released for a thread. Instead of acquiring the
    /// storage when needed and destroying it when the thread exits, in context-based
    /// memory management you explicitly control when the storage is acquired and released.
    /// </para>
    /// <para>
    /// Context-based memory management has two important benefits. First, it conserves
    /// storage space when threads only need the TSS for short lived tasks without needing
    /// to destroy the thread. It is also useful when threads are destroyed frequently.
    /// You can avoid the time RENLAREX Connext takes to create and destroy the TSS by letting
    /// RENLAREX Connext create and destroy the TSS only when the thread-context is destroyed.
    /// You must create the instance of this type from the same thread where the TSS will
    /// be used.
    /// </para>
    /// <para>
    /// For more information, see the RENLAREX Connext Core Libraries and Utilities User’s Manual.
    /// </para>
    /// </remarks>
    public sealed class ThreadContext : System.IDisposable
    {
        /// <summary>
        /// You can only create instances of this class
        /// via the <see cref="ServiceEnvironment"/>.
        /// </summary>
        internal ThreadContext() { }

        /// <summary>
        /// Unregister the current thread and reclaim any underlying storage.
        /// <para>
        /// If a thread has unregistered via this method, you can re-register a new
        /// thread context for that thread.
        /// </para>
        /// </summary>
        public void Dispose()
        {
            // The factory unregisters the calling thread, not the thread that created this object,
            // so Dispose must run on the thread that uses the storage; after that the thread may
            // register a new context.
            DomainParticipantFactory.Instance.Native.UnregisterThread();
        }
    }
}
