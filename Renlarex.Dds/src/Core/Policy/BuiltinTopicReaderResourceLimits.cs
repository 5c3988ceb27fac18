/*
 * Holds an immutable set of thirteen reader resource limits and maps them to the same-named fields
 * of DDS_BuiltinTopicReaderResourceLimits_t. Eleven values are integers giving initial and maximum
 * counts for samples, infos, outstanding reads and fragmented samples. The other two are booleans
 * about fragmentation handling. Integers are copied across directly in both directions, while the
 * booleans go through GlobalHelpers.ToNative and FromNative. Default is the participant-reader
 * limits found in the default DomainParticipantQos discovery settings, and With derives changed
 * instances through a builder. Equality and hashing cover all thirteen values.
 */
using Renlarex.Dds.NativeInterface.Helpers;

   namespace Renlarex.Dds.Core.Policy
{

    /****************************************************************
     * BuiltinTopicReaderResourceLimits Policy
     ****************************************************************/

    public sealed class BuiltinTopicReaderResourceLimits : System.IEquatable<global::Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimits>
    {
        public int InitialSamples
        {
            get;
        }
        /// <summary>
        /// Each property is stored exactly as supplied, and this class ties no pair of values to
        /// another. For example, InitialSamples 64 with MaxSamples 32 reaches the native struct
        /// unchanged.
        /// </summary>
        public int MaxSamples
        {
            get;
        }
        public int InitialInfos
        {
            get;
        }
        public int MaxInfos
        {
            get;
        }
        public int InitialOutstandingReads
        {
            get;
        }
        public int MaxOutstandingReads
        {
            get;
        }
        public int MaxSamplesPerRead
        {
            get;
        }
        public bool DisableFragmentationSupport
        {
            get;
        }
        public int MaxFragmentedSamples
        {
            get;
        }
        public int InitialFragmentedSamples
        {
            get;
        }
        public int MaxFragmentedSamplesPerRemoteWriter
        {
            get;
        }
        public int MaxFragmentsPerSample
        {
            get;
        }
        public bool DynamicallyAllocateFragmentedSamples
        {
            get;
        }

        public static global::Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimits Default
        {
            get
            {
                // Evaluated on each access: it walks DomainParticipantQos.Default to its
                // DiscoveryConfig and returns that ParticipantReaderResourceLimits. This property
                // therefore mirrors the participant default rather than holding a value of its
                // own.
                return Renlarex.Dds.Domain.DomainParticipantQos.Default.DiscoveryConfig.ParticipantReaderResourceLimits;
            }
        }

        /// <summary>
        /// Takes each of the thirteen values from the builder one to one. Adding a property means
        /// adding a line here, in the native constructor, in ToNative, in GetHashCode and in
        /// Equals.
        /// </summary>
        internal BuiltinTopicReaderResourceLimits(global::Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimitsBuilder data)
        {
            this.InitialSamples = data.InitialSamples;
            this.MaxSamples = data.MaxSamples;
            this.InitialInfos = data.InitialInfos;
            this.MaxInfos = data.MaxInfos;
            this.InitialOutstandingReads = data.InitialOutstandingReads;
            this.MaxOutstandingReads = data.MaxOutstandingReads;
            this.MaxSamplesPerRead = data.MaxSamplesPerRead;
            this.DisableFragmentationSupport = data.DisableFragmentationSupport;
            this.MaxFragmentedSamples = data.MaxFragmentedSamples;
            this.InitialFragmentedSamples = data.InitialFragmentedSamples;
            this.MaxFragmentedSamplesPerRemoteWriter = data.MaxFragmentedSamplesPerRemoteWriter;
            this.MaxFragmentsPerSample = data.MaxFragmentsPerSample;
            this.DynamicallyAllocateFragmentedSamples = data.DynamicallyAllocateFragmentedSamples;
        }

        /// <summary>
        /// Native ints are assigned unchanged. The two boolean fields go through FromNative and are
        /// the only conversions in this constructor.
        /// </summary>
        internal BuiltinTopicReaderResourceLimits(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_BuiltinTopicReaderResourceLimits_t native)
        {
            this.InitialSamples = native.initial_samples;
            this.MaxSamples = native.max_samples;
            this.InitialInfos = native.initial_infos;
            this.MaxInfos = native.max_infos;
            this.InitialOutstandingReads = native.initial_outstanding_reads;
            this.MaxOutstandingReads = native.max_outstanding_reads;
            this.MaxSamplesPerRead = native.max_samples_per_read;
            this.DisableFragmentationSupport = native.disable_fragmentation_support.FromNative();
            this.MaxFragmentedSamples = native.max_fragmented_samples;
            this.InitialFragmentedSamples = native.initial_fragmented_samples;
            this.MaxFragmentedSamplesPerRemoteWriter = native.max_fragmented_samples_per_remote_writer;
            this.MaxFragmentsPerSample = native.max_fragments_per_sample;
            this.DynamicallyAllocateFragmentedSamples = native.dynamically_allocate_fragmented_samples.FromNative();
        }

        /// <summary>
        /// The builder starts from this instance's values, the action changes what it needs, and
        /// Build returns a new instance while this one stays as it was.
        /// </summary>
        public global::Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimits With(System.Action<Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimitsBuilder> build)
        {
            Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimitsBuilder builder = new Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimitsBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes exactly the thirteen fields that the ref constructor reads. Each assignment is
        /// independent, so their order carries no meaning.
        /// </summary>
        internal void ToNative(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_BuiltinTopicReaderResourceLimits_t native)
        {
            native.initial_samples = this.InitialSamples;
            native.max_samples = this.MaxSamples;
            native.initial_infos = this.InitialInfos;
            native.max_infos = this.MaxInfos;
            native.initial_outstanding_reads = this.InitialOutstandingReads;
            native.max_outstanding_reads = this.MaxOutstandingReads;
            native.max_samples_per_read = this.MaxSamplesPerRead;
            native.disable_fragmentation_support = global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.DisableFragmentationSupport);
            native.max_fragmented_samples = this.MaxFragmentedSamples;
            native.initial_fragmented_samples = this.InitialFragmentedSamples;
            native.max_fragmented_samples_per_remote_writer = this.MaxFragmentedSamplesPerRemoteWriter;
            native.max_fragments_per_sample = this.MaxFragmentsPerSample;
            native.dynamically_allocate_fragmented_samples = global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.DynamicallyAllocateFragmentedSamples);
        }

        public override int GetHashCode()
        {
            // The incremental Add form takes any number of values, which suits thirteen. The field
            // order here matches Equals, and equal instances get equal hashes.
            System.HashCode hash = new System.HashCode();
            hash.Add(this.InitialSamples);
            hash.Add(this.MaxSamples);
            hash.Add(this.InitialInfos);
            hash.Add(this.MaxInfos);
            hash.Add(this.InitialOutstandingReads);
            hash.Add(this.MaxOutstandingReads);
            hash.Add(this.MaxSamplesPerRead);
            hash.Add(this.DisableFragmentationSupport);
            hash.Add(this.MaxFragmentedSamples);
            hash.Add(this.InitialFragmentedSamples);
            hash.Add(this.MaxFragmentedSamplesPerRemoteWriter);
            hash.Add(this.MaxFragmentsPerSample);
            hash.Add(this.DynamicallyAllocateFragmentedSamples);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimits);
        }

        public bool Equals(Renlarex.Dds.Core.Policy.BuiltinTopicReaderResourceLimits other)
        {
            // Equals(object) passes any argument of another type as null through the as cast, so
            // such comparisons end here with false.
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the thirteen values in declaration order and stops at the first mismatch.
            // Booleans and ints both use ==.
            return this.InitialSamples == other.InitialSamples && 
                this.MaxSamples == other.MaxSamples && 
                this.InitialInfos == other.InitialInfos && 
                this.MaxInfos == other.MaxInfos && 
                this.InitialOutstandingReads == other.InitialOutstandingReads && 
                this.MaxOutstandingReads == other.MaxOutstandingReads && 
                this.MaxSamplesPerRead == other.MaxSamplesPerRead && 
                this.DisableFragmentationSupport == other.DisableFragmentationSupport && 
                this.MaxFragmentedSamples == other.MaxFragmentedSamples && 
                this.InitialFragmentedSamples == other.InitialFragmentedSamples && 
                this.MaxFragmentedSamplesPerRemoteWriter == other.MaxFragmentedSamplesPerRemoteWriter && 
                this.MaxFragmentsPerSample == other.MaxFragmentsPerSample && 
                this.DynamicallyAllocateFragmentedSamples == other.DynamicallyAllocateFragmentedSamples;
        }

    }

} // namespace Renlarex.Dds.Core.Policy
