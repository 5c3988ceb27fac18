using RefDefaults = Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    using System;
    using System.Linq;
    using Omg.Dds.Core.Policy;
    using Renlarex.Dds.NativeInterface.Helpers;

    /// <summary>
    ///
    /// A type that controls the process of allocating memory to support
    /// communication.
    ///
    /// The <see cref="InitialCount"/>, <see cref="MaxCount"/> and
    /// <see cref="IncrementalCount"/> control how memory is allocated to write
    /// and receive samples from the network.
    ///
    /// If <see cref="InitialCount"/> is set to <m>n</m>, RENLAREX Connext will
    /// proactively create <m>n</m> resources for writing or reading samples
    /// from the network. As those resources are consumed to send or receive
    /// samples, RENLAREX Connext allocates new ones, up to <see cref="MaxCount"/>.
    /// By default, all counts are set to <see cref="Automatic"/>.
    /// An unlimited value for any of the counts is represented as -1.
    ///
    /// The entry "resource" is deliberately used generically and can be
    /// applied in different context. How a resource is defined depends on the
    /// specific setting, for example it can be a sample or a fragment if
    /// samples are fragmented.
    ///
    /// </summary>

    
    public sealed class AllocationSettings : IEquatable<AllocationSettings>
    {

	#region Constants

        /// <summary>
        /// Unlimited and Automatic are sentinel values stored in the counts in place of a real
        /// number. Nothing in this class checks for them or maps them; they pass through both
        /// constructors and ToNative unchanged.
        /// </summary>
        public const int Unlimited = -1;
        public const int Automatic = -2;

        #endregion

        /// <summary>
        /// Initializes a new instance of type <see cref="AllocationSettings"/>
        /// with the specified property values.
        /// </summary>
        /// 
        /// <param name="initial">
        /// <see cref="InitialCount"/>
        /// </param>
        /// 
        /// <param name="max">
        /// <see cref="MaxCount"/>
        /// </param>
        /// 
        /// <param name="incremental">
        /// <see cref="IncrementalCount"/>
        /// </param>
        /// 
        public AllocationSettings (
	    int initial = Automatic,
	    int max = Automatic,
	    int incremental = Automatic)
        {
            // Values are stored exactly as given, with no range check and no check that the
            // initial count stays at or below the maximum.
            this.InitialCount = initial;
            this.MaxCount = max;
            this.IncrementalCount = incremental;
        }

        /// <summary>
        ///
        /// The initial number of resources.
        ///
        /// Default value: <see cref="Automatic"/>.
        /// 
        ///
        /// </summary>
        public int InitialCount { get; }

        /// <summary>
        ///
        /// The maximum number of resources.
        ///
        /// Use <see cref="Unlimited"/> for an unlimited number of
        /// resources. If set to unlimited, it also means that
        /// RENLAREX Connext will use as many resources as needed (dynamically) to
        /// send or receive samples.
        /// 
        ///
        /// </summary>
        public int MaxCount { get; }

        /// <summary>
        ///
        /// The incremental number of resources.
        ///
        /// Use <see cref="Unlimited"/> to indicate that the
        /// incremental number of resources is unlimited.
        ///
        /// Default value: <see cref="Automatic"/>.
        /// 
        ///
        /// </summary>
        public int IncrementalCount { get; }

        internal AllocationSettings(
            AllocationSettingsBuilder data)
        {
            // The three ints are copied by value, so later changes to the builder do not affect
            // this instance.
            this.InitialCount = data.InitialCount;
            this.MaxCount = data.MaxCount;
            this.IncrementalCount = data.IncrementalCount;
        }

        internal AllocationSettings(
            ref RefDefaults.DDS_AllocationSettings_t native)
        {
            // Native counts are taken verbatim, so -1 and -2 in the native struct read back as
            // Unlimited and Automatic.
            this.InitialCount = native.initial_count;
            this.MaxCount = native.max_count;
            this.IncrementalCount = native.incremental_count;
        }

        /// <summary>
        /// This is a non-destructive update: the builder starts from this instance's values, the
        /// action edits the builder, and Build returns a new object. This instance never changes.
        /// If the action throws, the exception propagates and nothing is returned.
        /// </summary>
        public AllocationSettings With(
            System.Action<AllocationSettingsBuilder> build) 
        {
            AllocationSettingsBuilder builder = new AllocationSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref RefDefaults.DDS_AllocationSettings_t native)
        {
            // Writes the counts verbatim, so a native-to-managed-to-native round trip returns the
            // same three values, sentinels included.
            native.initial_count = this.InitialCount;
            native.max_count = this.MaxCount;
            native.incremental_count = this.IncrementalCount;
        }

        public override bool Equals(object other)
        {
            return Equals(other as AllocationSettings);
        }

        /// <summary>
        /// Hashes the same three counts that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
          System.HashCode hash = new System.HashCode();
          hash.Add(this.InitialCount);
          hash.Add(this.MaxCount);
          hash.Add(this.IncrementalCount);
          return hash.ToHashCode();
        }

        public bool Equals(AllocationSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.InitialCount == other.InitialCount
                && this.MaxCount == other.MaxCount
                && this.IncrementalCount == other.IncrementalCount;
        }

        /// <summary>
        /// Equal by value to `new AllocationSettings()`, since all three parameter defaults are
        /// Automatic. Compare instances with Equals, not by reference.
        /// </summary>
        public static AllocationSettings Default { get; } = 
            new AllocationSettings(Automatic, Automatic, Automatic);

    }

    /// <summary>
    ///
    /// Configures the threads used for asynchronous writes, asynchronous
    /// batch flushes and the publication of topic queries.
    /// 
    ///
    /// </summary>
    /// 
    public sealed class AsynchronousPublisher :
        IEquatable<AsynchronousPublisher>
    {

        /// <summary>
        ///
        /// Disables support for asynchronous writes.
        /// 
        ///
        /// </summary>
        public bool DisableAsynchronousWrite { get; }

        /// <summary>
        ///
        /// The <c>Thread</c> used by the asynchronous publishing
        /// mechanism.
        ///
        /// </summary>
        public ThreadSettings Thread { get; }

        /// <summary>
        ///
        /// Disables support for asynchronous batch flushes.
        /// 
        ///
        /// </summary>
        public bool DisableAsynchronousBatch { get; }

        /// <summary>
        ///
        /// The <c>Thread</c> used by the asynchronous batch flush
        /// mechanism.
        ///
        /// </summary>
        public ThreadSettings AsynchronousBatchThread { get; }

        /// <summary>
        ///
        /// Disables support for the publication of topic queries.
        /// 
        ///
        /// </summary>
        public bool DisableTopicQueryPublication { get; }

        /// <summary>
        ///
        /// The <c>Thread</c> used by the topic query publisher.
        ///
        /// </summary>
        public ThreadSettings TopicQueryPublicationThread { get; }

        /// <summary>
        /// Defaults are taken from the native initializer rather than written here, so Default
        /// always matches what the native side initializes.
        /// </summary>
        private static AsynchronousPublisher CreateDefault() 
        {
            RefDefaults.DDS_AsynchronousPublisherQosPolicy native;
            // The struct is declared without a value and filled by this `out` call before anything
            // reads it.
            RefDefaults.DDS_AsynchronousPublisherQosPolicy.initialize(out native);
            try 
            {
                // The managed copy must be complete before finalize runs in the finally block.
                // Nothing built here may keep pointing into the native struct after it is
                // finalized.
                return new AsynchronousPublisher(
                    ref native);
            } 
            finally 
            {
                // Placed in finally so the native struct is released even if the managed
                // constructor throws. Each initialize is paired with exactly one finalize.
                RefDefaults.DDS_AsynchronousPublisherQosPolicy.finalize(ref native);
            }
        }

        /// <summary>
        /// Takes the builder's values as they stand when Build creates this instance.
        /// </summary>
        internal AsynchronousPublisher(AsynchronousPublisherBuilder data) 
        {
            this.DisableAsynchronousWrite = data.DisableAsynchronousWrite;
            this.Thread = data.Thread;
            this.DisableAsynchronousBatch = data.DisableAsynchronousBatch;
            this.AsynchronousBatchThread = data.AsynchronousBatchThread;
            this.DisableTopicQueryPublication = data.DisableTopicQueryPublication;
            this.TopicQueryPublicationThread = data.TopicQueryPublicationThread;
        }

        internal AsynchronousPublisher(
            ref RefDefaults.DDS_AsynchronousPublisherQosPolicy native) 
        {
            // Native booleans are converted through the helper extensions before being stored.
            this.DisableAsynchronousWrite = native.disable_asynchronous_write.FromNative();
            // Each ThreadSettings is built from its nested native struct, passed by reference.
            this.Thread = new ThreadSettings(ref native.thread);
            this.DisableAsynchronousBatch = native.disable_asynchronous_batch.FromNative();
            this.AsynchronousBatchThread = new ThreadSettings(ref native.asynchronous_batch_thread);
            this.DisableTopicQueryPublication = native.disable_topic_query_publication.FromNative();
            this.TopicQueryPublicationThread = new ThreadSettings(ref native.topic_query_publication_thread);
        }

        /// <summary>
        /// Same pattern as AllocationSettings.With: a new instance comes back and this one is left
        /// unchanged.
        /// </summary>
        public AsynchronousPublisher With(
            System.Action<AsynchronousPublisherBuilder> build) {
            AsynchronousPublisherBuilder builder = new AsynchronousPublisherBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes into the caller's struct in place, and the nested thread structs are filled by
        /// their own ToNative. The caller owns the native struct and its lifetime.
        /// </summary>
        internal void ToNative(
            ref  RefDefaults.DDS_AsynchronousPublisherQosPolicy native) 
        {
            native.disable_asynchronous_write = this.DisableAsynchronousWrite.ToNative();
            this.Thread.ToNative(
                ref native.thread);
            native.disable_asynchronous_batch = this.DisableAsynchronousBatch.ToNative();
            this.AsynchronousBatchThread.ToNative(
                ref native.asynchronous_batch_thread);
            native.disable_topic_query_publication = this.DisableTopicQueryPublication.ToNative();
            this.TopicQueryPublicationThread.ToNative(
                ref native.topic_query_publication_thread);
        }

	/// <summary>
	/// Includes the three ThreadSettings, so hash and equality agree only while ThreadSettings
	/// keeps its own Equals and GetHashCode consistent.
	/// </summary>
	public override int GetHashCode() 
	{
          System.HashCode hash = new System.HashCode();
          hash.Add(this.DisableAsynchronousWrite);
          hash.Add(this.Thread);
          hash.Add(this.DisableAsynchronousBatch);
          hash.Add(this.AsynchronousBatchThread);
          hash.Add(this.DisableTopicQueryPublication);
          hash.Add(this.TopicQueryPublicationThread);
          return hash.ToHashCode();
        }

	public override bool Equals(object other) 
	{
          return Equals(other as AsynchronousPublisher);
        }

	public bool Equals(AsynchronousPublisher other) 
	{
          if(other == null) 
	  {
            return false;
          }

          if(ReferenceEquals(this, other)) 
          {
            return true;
          }

          return this.DisableAsynchronousWrite.Equals(other.DisableAsynchronousWrite)
            && this.Thread.Equals(other.Thread)
            && this.DisableAsynchronousBatch.Equals(other.DisableAsynchronousBatch)
            && this.AsynchronousBatchThread.Equals(other.AsynchronousBatchThread)
            && this.DisableTopicQueryPublication.Equals(other.DisableTopicQueryPublication)
            && this.TopicQueryPublicationThread.Equals(other.TopicQueryPublicationThread);
        }

        /// <summary>
        /// Built once, during type initialization. If the native initializer or the conversion
        /// throws, the error surfaces as a TypeInitializationException on first use of the type.
        /// </summary>
        public static AsynchronousPublisher Default { get; } = 
            AsynchronousPublisher.CreateDefault();
    }
}
