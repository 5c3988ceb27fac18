// Missing piece of the vendored DDS library: the mutable builder of the DataReaderResourceLimits QoS policy.
using System.Collections.Immutable;
using Omg.Dds.Core;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>Mutable copy of a DataReaderResourceLimits; Build produces a new immutable policy.</summary>
    public sealed class DataReaderResourceLimitsBuilder
    {
        /// <summary>
        /// Copies all 31 policy properties into this builder one by one, so reassigning a builder
        /// property never changes the source policy. A null data throws NullReferenceException at
        /// the first read.
        /// </summary>
        public DataReaderResourceLimitsBuilder(DataReaderResourceLimits data)
        {
            // Each assignment pairs a builder property with the policy property of the same name.
            // A property added to both types must also be added here, or copies made through this
            // constructor silently carry the default instead of the source value.
            MaxRemoteWriters = data.MaxRemoteWriters;
            MaxRemoteWritersPerInstance = data.MaxRemoteWritersPerInstance;
            MaxSamplesPerRemoteWriter = data.MaxSamplesPerRemoteWriter;
            MaxInfos = data.MaxInfos;
            InitialRemoteWriters = data.InitialRemoteWriters;
            InitialRemoteWritersPerInstance = data.InitialRemoteWritersPerInstance;
            InitialInfos = data.InitialInfos;
            InitialOutstandingReads = data.InitialOutstandingReads;
            MaxOutstandingReads = data.MaxOutstandingReads;
            MaxSamplesPerRead = data.MaxSamplesPerRead;
            DisableFragmentationSupport = data.DisableFragmentationSupport;
            MaxFragmentedSamples = data.MaxFragmentedSamples;
            InitialFragmentedSamples = data.InitialFragmentedSamples;
            MaxFragmentedSamplesPerRemoteWriter = data.MaxFragmentedSamplesPerRemoteWriter;
            MaxFragmentsPerSample = data.MaxFragmentsPerSample;
            DynamicallyAllocateFragmentedSamples = data.DynamicallyAllocateFragmentedSamples;
            MaxTotalInstances = data.MaxTotalInstances;
            MaxRemoteVirtualWriters = data.MaxRemoteVirtualWriters;
            InitialRemoteVirtualWriters = data.InitialRemoteVirtualWriters;
            MaxRemoteVirtualWritersPerInstance = data.MaxRemoteVirtualWritersPerInstance;
            InitialRemoteVirtualWritersPerInstance = data.InitialRemoteVirtualWritersPerInstance;
            MaxRemoteWritersPerSample = data.MaxRemoteWritersPerSample;
            MaxQueryConditionFilters = data.MaxQueryConditionFilters;
            MaxAppAckResponseLength = data.MaxAppAckResponseLength;
            KeepMinimumStateForInstances = data.KeepMinimumStateForInstances;
            InitialTopicQueries = data.InitialTopicQueries;
            MaxTopicQueries = data.MaxTopicQueries;
            ShmemRefTransferModeAttachedSegmentAllocation = data.ShmemRefTransferModeAttachedSegmentAllocation;
            InstanceReplacement = data.InstanceReplacement;
            AutopurgeRemoteNotAliveWriterDelay = data.AutopurgeRemoteNotAliveWriterDelay;
            AutopurgeRemoteVirtualWriterDelay = data.AutopurgeRemoteVirtualWriterDelay;
        }

        /// <summary>
        /// Leaves every property at its type's default, so ints start at 0 and bools at false.
        /// Being internal, only code in this assembly can start from such a blank builder rather
        /// than from an existing policy.
        /// </summary>
        internal DataReaderResourceLimitsBuilder()
        {
        }

        /// <summary>
        /// These are plain auto-properties with no range checks. Any int, including a negative one
        /// or an Initial value above its Max, is stored and reaches Build unchanged.
        /// </summary>
        public int MaxRemoteWriters { get; set; }

        public int MaxRemoteWritersPerInstance { get; set; }

        public int MaxSamplesPerRemoteWriter { get; set; }

        public int MaxInfos { get; set; }

        public int InitialRemoteWriters { get; set; }

        public int InitialRemoteWritersPerInstance { get; set; }

        public int InitialInfos { get; set; }

        public int InitialOutstandingReads { get; set; }

        public int MaxOutstandingReads { get; set; }

        public int MaxSamplesPerRead { get; set; }

        public bool DisableFragmentationSupport { get; set; }

        public int MaxFragmentedSamples { get; set; }

        public int InitialFragmentedSamples { get; set; }

        public int MaxFragmentedSamplesPerRemoteWriter { get; set; }

        public int MaxFragmentsPerSample { get; set; }

        public bool DynamicallyAllocateFragmentedSamples { get; set; }

        public int MaxTotalInstances { get; set; }

        public int MaxRemoteVirtualWriters { get; set; }

        public int InitialRemoteVirtualWriters { get; set; }

        public int MaxRemoteVirtualWritersPerInstance { get; set; }

        public int InitialRemoteVirtualWritersPerInstance { get; set; }

        public int MaxRemoteWritersPerSample { get; set; }

        public int MaxQueryConditionFilters { get; set; }

        public int MaxAppAckResponseLength { get; set; }

        public bool KeepMinimumStateForInstances { get; set; }

        public int InitialTopicQueries { get; set; }

        public int MaxTopicQueries { get; set; }

        /// <summary>
        /// Unlike the int and bool properties, these four hold AllocationSettings,
        /// InstanceReplacementSettings and Duration values, each set as a whole and passed on as
        /// is.
        /// </summary>
        public AllocationSettings ShmemRefTransferModeAttachedSegmentAllocation { get; set; }

        public InstanceReplacementSettings InstanceReplacement { get; set; }

        public Duration AutopurgeRemoteNotAliveWriterDelay { get; set; }

        public Duration AutopurgeRemoteVirtualWriterDelay { get; set; }

        /// <summary>
        /// Hands this builder itself to the DataReaderResourceLimits constructor. Build resets
        /// nothing, so the same builder can be changed again and built into a further policy.
        /// </summary>
        public DataReaderResourceLimits Build() => new DataReaderResourceLimits(this);
    }
}
