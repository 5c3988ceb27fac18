using System.Linq;

using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents an editable instance of a <see cref="BuiltinTopicReaderResourceLimits"/>.
    /// </summary>
    public sealed class BuiltinTopicReaderResourceLimitsBuilder
    {
        /// <summary>
        /// Constructs an instance of
        /// <see cref="BuiltinTopicReaderResourceLimitsBuilder"/> from the specified
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The <see cref="BuiltinTopicReaderResourceLimits"/> to use.
        /// </param>
        public BuiltinTopicReaderResourceLimitsBuilder(BuiltinTopicReaderResourceLimits data)
        {
            // Each limit is copied one by one with no check between pairs, so an initial count
            // above its max passes through unchanged and any check is left to the setting this
            // builder produces.
            this.InitialSamples = data.InitialSamples;
            this.MaxSamples = data.MaxSamples;
            this.InitialInfos = data.InitialInfos;
            this.MaxInfos = data.MaxInfos;
            this.InitialOutstandingReads = data.InitialOutstandingReads;
            this.MaxOutstandingReads = data.MaxOutstandingReads;
            this.MaxSamplesPerRead = data.MaxSamplesPerRead;
            // This flag and the fragment limits below are copied separately, so turning
            // fragmentation support off here leaves the fragment counts as they were.
            this.DisableFragmentationSupport = data.DisableFragmentationSupport;
            this.MaxFragmentedSamples = data.MaxFragmentedSamples;
            this.InitialFragmentedSamples = data.InitialFragmentedSamples;
            // The per-writer fragment limit is copied as is, with no comparison against
            // MaxFragmentedSamples.
            this.MaxFragmentedSamplesPerRemoteWriter = data.MaxFragmentedSamplesPerRemoteWriter;
            this.MaxFragmentsPerSample = data.MaxFragmentsPerSample;
            this.DynamicallyAllocateFragmentedSamples = data.DynamicallyAllocateFragmentedSamples;
        }

        /// <summary>
        /// The parameterless constructor leaves every count at zero and both flags false, so a
        /// builder made this way holds only zeros until its members are set.
        /// </summary>
        internal BuiltinTopicReaderResourceLimitsBuilder()
        {
        }

        /// <summary>Gets or sets InitialSamples.</summary>
        public int InitialSamples
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxSamples.</summary>
        public int MaxSamples
        {
            get;
            set;
        }

        /// <summary>Gets or sets InitialInfos.</summary>
        public int InitialInfos
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxInfos.</summary>
        public int MaxInfos
        {
            get;
            set;
        }

        /// <summary>Gets or sets InitialOutstandingReads.</summary>
        public int InitialOutstandingReads
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxOutstandingReads.</summary>
        public int MaxOutstandingReads
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxSamplesPerRead.</summary>
        public int MaxSamplesPerRead
        {
            get;
            set;
        }

        /// <summary>Gets or sets DisableFragmentationSupport.</summary>
        public bool DisableFragmentationSupport
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxFragmentedSamples.</summary>
        public int MaxFragmentedSamples
        {
            get;
            set;
        }

        /// <summary>Gets or sets InitialFragmentedSamples.</summary>
        public int InitialFragmentedSamples
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxFragmentedSamplesPerRemoteWriter.</summary>
        public int MaxFragmentedSamplesPerRemoteWriter
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxFragmentsPerSample.</summary>
        public int MaxFragmentsPerSample
        {
            get;
            set;
        }

        /// <summary>Gets or sets DynamicallyAllocateFragmentedSamples.</summary>
        public bool DynamicallyAllocateFragmentedSamples
        {
            get;
            set;
        }

        /// <summary>Builds an <see cref="BuiltinTopicReaderResourceLimits"/> from the data contained in this builder.</summary>
        public BuiltinTopicReaderResourceLimits Build() => new BuiltinTopicReaderResourceLimits(this);
    }
}
