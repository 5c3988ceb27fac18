// Missing piece of the vendored DDS library: the DataReaderResourceLimits QoS policy, an immutable value
// read from and written to the native DDS_DataReaderResourceLimitsQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Resources that a DataReader may use beyond those of ResourceLimits.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataReaderResourceLimits : IEquatable<DataReaderResourceLimits>
    {
        /// <summary>
        /// Copies all 31 values from the builder without checking any of them, so a negative or
        /// inconsistent limit reaches ToNative unchanged. The two settings objects and the two
        /// durations are taken as the builder holds them, with no Build step for them.
        /// </summary>
        internal DataReaderResourceLimits(DataReaderResourceLimitsBuilder data)
        {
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
        /// Reads every field of the native struct, which is passed by ref and not copied. Integer
        /// fields are taken as they are, the three native booleans and the two durations go through
        /// FromNative, and the two nested settings read their embedded structs through their own
        /// constructors.
        /// </summary>
        internal DataReaderResourceLimits(ref DDS_DataReaderResourceLimitsQosPolicy native)
        {
            // Integer fields are copied with no conversion or range check, so each property holds
            // exactly the native number.
            MaxRemoteWriters = native.max_remote_writers;
            MaxRemoteWritersPerInstance = native.max_remote_writers_per_instance;
            MaxSamplesPerRemoteWriter = native.max_samples_per_remote_writer;
            MaxInfos = native.max_infos;
            InitialRemoteWriters = native.initial_remote_writers;
            InitialRemoteWritersPerInstance = native.initial_remote_writers_per_instance;
            InitialInfos = native.initial_infos;
            InitialOutstandingReads = native.initial_outstanding_reads;
            MaxOutstandingReads = native.max_outstanding_reads;
            MaxSamplesPerRead = native.max_samples_per_read;
            DisableFragmentationSupport = native.disable_fragmentation_support.FromNative();
            MaxFragmentedSamples = native.max_fragmented_samples;
            InitialFragmentedSamples = native.initial_fragmented_samples;
            MaxFragmentedSamplesPerRemoteWriter = native.max_fragmented_samples_per_remote_writer;
            MaxFragmentsPerSample = native.max_fragments_per_sample;
            DynamicallyAllocateFragmentedSamples = native.dynamically_allocate_fragmented_samples.FromNative();
            MaxTotalInstances = native.max_total_instances;
            MaxRemoteVirtualWriters = native.max_remote_virtual_writers;
            InitialRemoteVirtualWriters = native.initial_remote_virtual_writers;
            MaxRemoteVirtualWritersPerInstance = native.max_remote_virtual_writers_per_instance;
            InitialRemoteVirtualWritersPerInstance = native.initial_remote_virtual_writers_per_instance;
            MaxRemoteWritersPerSample = native.max_remote_writers_per_sample;
            MaxQueryConditionFilters = native.max_query_condition_filters;
            MaxAppAckResponseLength = native.max_app_ack_response_length;
            KeepMinimumStateForInstances = native.keep_minimum_state_for_instances.FromNative();
            InitialTopicQueries = native.initial_topic_queries;
            MaxTopicQueries = native.max_topic_queries;
            // The nested settings are built from the embedded structs by ref and each reads its
            // own fields.
            ShmemRefTransferModeAttachedSegmentAllocation = new AllocationSettings(ref native.shmem_ref_transfer_mode_attached_segment_allocation);
            InstanceReplacement = new InstanceReplacementSettings(ref native.instance_replacement);
            // Both delays become the managed Duration here; ToNative writes them back by ref into
            // the same embedded structs.
            AutopurgeRemoteNotAliveWriterDelay = native.autopurge_remote_not_alive_writer_delay.FromNative();
            AutopurgeRemoteVirtualWriterDelay = native.autopurge_remote_virtual_writer_delay.FromNative();
        }

        /// <summary>
        /// Each property maps one to one onto the native field with the same name in snake case,
        /// e.g. MaxRemoteWriters onto max_remote_writers. Adding a property means updating both
        /// constructors, the builder, ToNative, GetHashCode and Equals, or a round trip or
        /// comparison silently drops it.
        /// </summary>
        public int MaxRemoteWriters { get; }

        public int MaxRemoteWritersPerInstance { get; }

        public int MaxSamplesPerRemoteWriter { get; }

        public int MaxInfos { get; }

        /// <summary>
        /// Initial and Max values are stored independently; nothing in this type requires an
        /// Initial value to stay at or below its Max counterpart.
        /// </summary>
        public int InitialRemoteWriters { get; }

        public int InitialRemoteWritersPerInstance { get; }

        public int InitialInfos { get; }

        public int InitialOutstandingReads { get; }

        public int MaxOutstandingReads { get; }

        public int MaxSamplesPerRead { get; }

        /// <summary>
        /// Held as a managed bool; the native constructor converts it with FromNative and ToNative
        /// converts it back.
        /// </summary>
        public bool DisableFragmentationSupport { get; }

        public int MaxFragmentedSamples { get; }

        public int InitialFragmentedSamples { get; }

        public int MaxFragmentedSamplesPerRemoteWriter { get; }

        public int MaxFragmentsPerSample { get; }

        /// <summary>
        /// Converted to and from the native boolean type in the same way as
        /// DisableFragmentationSupport.
        /// </summary>
        public bool DynamicallyAllocateFragmentedSamples { get; }

        public int MaxTotalInstances { get; }

        public int MaxRemoteVirtualWriters { get; }

        public int InitialRemoteVirtualWriters { get; }

        public int MaxRemoteVirtualWritersPerInstance { get; }

        public int InitialRemoteVirtualWritersPerInstance { get; }

        public int MaxRemoteWritersPerSample { get; }

        public int MaxQueryConditionFilters { get; }

        public int MaxAppAckResponseLength { get; }

        /// <summary>
        /// Converted to and from the native boolean type in the same way as the other two flags.
        /// </summary>
        public bool KeepMinimumStateForInstances { get; }

        public int InitialTopicQueries { get; }

        public int MaxTopicQueries { get; }

        /// <summary>
        /// Built from the embedded native allocation struct through its own constructor and written
        /// back through its own ToNative.
        /// </summary>
        public AllocationSettings ShmemRefTransferModeAttachedSegmentAllocation { get; }

        /// <summary>
        /// Read and written through its own constructor and ToNative against the embedded native
        /// struct, like the allocation settings.
        /// </summary>
        public InstanceReplacementSettings InstanceReplacement { get; }

        /// <summary>
        /// Both delays are managed Duration values; they use FromNative when read and ToNative when
        /// written.
        /// </summary>
        public Duration AutopurgeRemoteNotAliveWriterDelay { get; }

        public Duration AutopurgeRemoteVirtualWriterDelay { get; }

        /// <summary>Evaluated on each access, taken from Subscription.DataReaderQos.Default.ReaderResourceLimits.</summary>
        public static DataReaderResourceLimits Default => Subscription.DataReaderQos.Default.ReaderResourceLimits;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public DataReaderResourceLimits With(Action<DataReaderResourceLimitsBuilder> build)
        {
            // The callback edits a builder made from this instance, and Build turns that builder
            // into the returned policy; if the callback throws, no policy is produced and the
            // exception passes to the caller.
            var builder = new DataReaderResourceLimitsBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DataReaderResourceLimitsQosPolicy native)
        {
            // Writes the same 31 fields that the native constructor reads, in the same order, into
            // the caller's struct in place through ref.
            native.max_remote_writers = MaxRemoteWriters;
            native.max_remote_writers_per_instance = MaxRemoteWritersPerInstance;
            native.max_samples_per_remote_writer = MaxSamplesPerRemoteWriter;
            native.max_infos = MaxInfos;
            native.initial_remote_writers = InitialRemoteWriters;
            native.initial_remote_writers_per_instance = InitialRemoteWritersPerInstance;
            native.initial_infos = InitialInfos;
            native.initial_outstanding_reads = InitialOutstandingReads;
            native.max_outstanding_reads = MaxOutstandingReads;
            native.max_samples_per_read = MaxSamplesPerRead;
            // Booleans go back through ToNative, the counterpart of FromNative in the native
            // constructor.
            native.disable_fragmentation_support = DisableFragmentationSupport.ToNative();
            native.max_fragmented_samples = MaxFragmentedSamples;
            native.initial_fragmented_samples = InitialFragmentedSamples;
            native.max_fragmented_samples_per_remote_writer = MaxFragmentedSamplesPerRemoteWriter;
            native.max_fragments_per_sample = MaxFragmentsPerSample;
            native.dynamically_allocate_fragmented_samples = DynamicallyAllocateFragmentedSamples.ToNative();
            native.max_total_instances = MaxTotalInstances;
            native.max_remote_virtual_writers = MaxRemoteVirtualWriters;
            native.initial_remote_virtual_writers = InitialRemoteVirtualWriters;
            native.max_remote_virtual_writers_per_instance = MaxRemoteVirtualWritersPerInstance;
            native.initial_remote_virtual_writers_per_instance = InitialRemoteVirtualWritersPerInstance;
            native.max_remote_writers_per_sample = MaxRemoteWritersPerSample;
            native.max_query_condition_filters = MaxQueryConditionFilters;
            native.max_app_ack_response_length = MaxAppAckResponseLength;
            native.keep_minimum_state_for_instances = KeepMinimumStateForInstances.ToNative();
            native.initial_topic_queries = InitialTopicQueries;
            native.max_topic_queries = MaxTopicQueries;
            // Nested settings and durations are not assigned as whole values; each writes into its
            // embedded native struct in place.
            ShmemRefTransferModeAttachedSegmentAllocation.ToNative(ref native.shmem_ref_transfer_mode_attached_segment_allocation);
            InstanceReplacement.ToNative(ref native.instance_replacement);
            AutopurgeRemoteNotAliveWriterDelay.ToNative(ref native.autopurge_remote_not_alive_writer_delay);
            AutopurgeRemoteVirtualWriterDelay.ToNative(ref native.autopurge_remote_virtual_writer_delay);
        }

        /// <summary>
        /// Adds all 31 values in the same order that Equals compares them, so equal instances hash
        /// alike. HashCode.Add uses each value's own GetHashCode, including for the nested settings
        /// and the durations.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(MaxRemoteWriters);
            hash.Add(MaxRemoteWritersPerInstance);
            hash.Add(MaxSamplesPerRemoteWriter);
            hash.Add(MaxInfos);
            hash.Add(InitialRemoteWriters);
            hash.Add(InitialRemoteWritersPerInstance);
            hash.Add(InitialInfos);
            hash.Add(InitialOutstandingReads);
            hash.Add(MaxOutstandingReads);
            hash.Add(MaxSamplesPerRead);
            hash.Add(DisableFragmentationSupport);
            hash.Add(MaxFragmentedSamples);
            hash.Add(InitialFragmentedSamples);
            hash.Add(MaxFragmentedSamplesPerRemoteWriter);
            hash.Add(MaxFragmentsPerSample);
            hash.Add(DynamicallyAllocateFragmentedSamples);
            hash.Add(MaxTotalInstances);
            hash.Add(MaxRemoteVirtualWriters);
            hash.Add(InitialRemoteVirtualWriters);
            hash.Add(MaxRemoteVirtualWritersPerInstance);
            hash.Add(InitialRemoteVirtualWritersPerInstance);
            hash.Add(MaxRemoteWritersPerSample);
            hash.Add(MaxQueryConditionFilters);
            hash.Add(MaxAppAckResponseLength);
            hash.Add(KeepMinimumStateForInstances);
            hash.Add(InitialTopicQueries);
            hash.Add(MaxTopicQueries);
            hash.Add(ShmemRefTransferModeAttachedSegmentAllocation);
            hash.Add(InstanceReplacement);
            hash.Add(AutopurgeRemoteNotAliveWriterDelay);
            hash.Add(AutopurgeRemoteVirtualWriterDelay);
            return hash.ToHashCode();
        }

        /// <summary>
        /// The as cast turns null and every other type into null, which the typed Equals answers
        /// with false.
        /// </summary>
        public override bool Equals(object other) => Equals(other as DataReaderResourceLimits);

        public bool Equals(DataReaderResourceLimits other)
        {
            // No == operator is declared on this type, so this compares references only.
            if (other == null)
            {
                return false;
            }
            // Shortcut for the same instance before the field-by-field comparison.
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // All 31 values must match, and && stops at the first difference: two policies that
            // differ only in MaxTopicQueries are found unequal at the 27th comparison. Nested
            // settings and durations are compared with their own Equals.
            return MaxRemoteWriters.Equals(other.MaxRemoteWriters)
                && MaxRemoteWritersPerInstance.Equals(other.MaxRemoteWritersPerInstance)
                && MaxSamplesPerRemoteWriter.Equals(other.MaxSamplesPerRemoteWriter)
                && MaxInfos.Equals(other.MaxInfos)
                && InitialRemoteWriters.Equals(other.InitialRemoteWriters)
                && InitialRemoteWritersPerInstance.Equals(other.InitialRemoteWritersPerInstance)
                && InitialInfos.Equals(other.InitialInfos)
                && InitialOutstandingReads.Equals(other.InitialOutstandingReads)
                && MaxOutstandingReads.Equals(other.MaxOutstandingReads)
                && MaxSamplesPerRead.Equals(other.MaxSamplesPerRead)
                && DisableFragmentationSupport.Equals(other.DisableFragmentationSupport)
                && MaxFragmentedSamples.Equals(other.MaxFragmentedSamples)
                && InitialFragmentedSamples.Equals(other.InitialFragmentedSamples)
                && MaxFragmentedSamplesPerRemoteWriter.Equals(other.MaxFragmentedSamplesPerRemoteWriter)
                && MaxFragmentsPerSample.Equals(other.MaxFragmentsPerSample)
                && DynamicallyAllocateFragmentedSamples.Equals(other.DynamicallyAllocateFragmentedSamples)
                && MaxTotalInstances.Equals(other.MaxTotalInstances)
                && MaxRemoteVirtualWriters.Equals(other.MaxRemoteVirtualWriters)
                && InitialRemoteVirtualWriters.Equals(other.InitialRemoteVirtualWriters)
                && MaxRemoteVirtualWritersPerInstance.Equals(other.MaxRemoteVirtualWritersPerInstance)
                && InitialRemoteVirtualWritersPerInstance.Equals(other.InitialRemoteVirtualWritersPerInstance)
                && MaxRemoteWritersPerSample.Equals(other.MaxRemoteWritersPerSample)
                && MaxQueryConditionFilters.Equals(other.MaxQueryConditionFilters)
                && MaxAppAckResponseLength.Equals(other.MaxAppAckResponseLength)
                && KeepMinimumStateForInstances.Equals(other.KeepMinimumStateForInstances)
                && InitialTopicQueries.Equals(other.InitialTopicQueries)
                && MaxTopicQueries.Equals(other.MaxTopicQueries)
                && ShmemRefTransferModeAttachedSegmentAllocation.Equals(other.ShmemRefTransferModeAttachedSegmentAllocation)
                && InstanceReplacement.Equals(other.InstanceReplacement)
                && AutopurgeRemoteNotAliveWriterDelay.Equals(other.AutopurgeRemoteNotAliveWriterDelay)
                && AutopurgeRemoteVirtualWriterDelay.Equals(other.AutopurgeRemoteVirtualWriterDelay);
        }
    }
}
