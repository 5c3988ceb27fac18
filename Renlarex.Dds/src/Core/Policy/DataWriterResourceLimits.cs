// Missing piece of the vendored DDS library: the DataWriterResourceLimits QoS policy, an immutable value
// read from and written to the native DDS_DataWriterResourceLimitsQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Resources that a DataWriter may use beyond those of ResourceLimits.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataWriterResourceLimits : IEquatable<DataWriterResourceLimits>
    {
        /// <summary>
        /// Copies the builder's 17 values one to one with no conversion or check. A builder holding
        /// MaxBatches below InitialBatches, for example, still yields a policy.
        /// </summary>
        internal DataWriterResourceLimits(DataWriterResourceLimitsBuilder data)
        {
            InitialConcurrentBlockingThreads = data.InitialConcurrentBlockingThreads;
            MaxConcurrentBlockingThreads = data.MaxConcurrentBlockingThreads;
            MaxRemoteReaderFilters = data.MaxRemoteReaderFilters;
            InitialBatches = data.InitialBatches;
            MaxBatches = data.MaxBatches;
            CookieMaxLength = data.CookieMaxLength;
            InstanceReplacement = data.InstanceReplacement;
            ReplaceEmptyInstances = data.ReplaceEmptyInstances;
            AutoregisterInstances = data.AutoregisterInstances;
            InitialVirtualWriters = data.InitialVirtualWriters;
            MaxVirtualWriters = data.MaxVirtualWriters;
            MaxRemoteReaders = data.MaxRemoteReaders;
            MaxAppAckRemoteReaders = data.MaxAppAckRemoteReaders;
            InitialActiveTopicQueries = data.InitialActiveTopicQueries;
            MaxActiveTopicQueries = data.MaxActiveTopicQueries;
            WriterLoanedSampleAllocation = data.WriterLoanedSampleAllocation;
            InitializeWriterLoanedSample = data.InitializeWriterLoanedSample;
        }

        /// <summary>
        /// Reads by ref to avoid copying the native struct. Integers pass over unchanged, booleans
        /// go through FromNative, the loaned-sample allocation goes through the AllocationSettings
        /// constructor, and the replacement kind goes through a numeric cast.
        /// </summary>
        internal DataWriterResourceLimits(ref DDS_DataWriterResourceLimitsQosPolicy native)
        {
            InitialConcurrentBlockingThreads = native.initial_concurrent_blocking_threads;
            MaxConcurrentBlockingThreads = native.max_concurrent_blocking_threads;
            MaxRemoteReaderFilters = native.max_remote_reader_filters;
            InitialBatches = native.initial_batches;
            MaxBatches = native.max_batches;
            CookieMaxLength = native.cookie_max_length;
            // The cast only reinterprets the number. A native value with no matching
            // InstanceReplacementKind member still yields an enum value without an exception, and
            // both enums must keep the same number for each kind.
            InstanceReplacement = (InstanceReplacementKind)native.instance_replacement;
            ReplaceEmptyInstances = native.replace_empty_instances.FromNative();
            AutoregisterInstances = native.autoregister_instances.FromNative();
            InitialVirtualWriters = native.initial_virtual_writers;
            MaxVirtualWriters = native.max_virtual_writers;
            MaxRemoteReaders = native.max_remote_readers;
            MaxAppAckRemoteReaders = native.max_app_ack_remote_readers;
            InitialActiveTopicQueries = native.initial_active_topic_queries;
            MaxActiveTopicQueries = native.max_active_topic_queries;
            // The nested allocation struct is passed by ref, so AllocationSettings reads it in
            // place.
            WriterLoanedSampleAllocation = new AllocationSettings(ref native.writer_loaned_sample_allocation);
            InitializeWriterLoanedSample = native.initialize_writer_loaned_sample.FromNative();
        }

        public int InitialConcurrentBlockingThreads { get; }

        public int MaxConcurrentBlockingThreads { get; }

        public int MaxRemoteReaderFilters { get; }

        public int InitialBatches { get; }

        public int MaxBatches { get; }

        /// <summary>
        /// Internal, so callers outside the assembly cannot read it. Yet it is copied from the
        /// builder, round-tripped to native, and counted in Equals and GetHashCode: two policies
        /// that differ only here compare unequal even though every public property matches.
        /// </summary>
        internal int CookieMaxLength { get; }

        /// <summary>
        /// Converted to and from the native enum only by numeric casts, here in the native
        /// constructor and in ToNative.
        /// </summary>
        public InstanceReplacementKind InstanceReplacement { get; }

        public bool ReplaceEmptyInstances { get; }

        public bool AutoregisterInstances { get; }

        public int InitialVirtualWriters { get; }

        public int MaxVirtualWriters { get; }

        public int MaxRemoteReaders { get; }

        public int MaxAppAckRemoteReaders { get; }

        public int InitialActiveTopicQueries { get; }

        public int MaxActiveTopicQueries { get; }

        public AllocationSettings WriterLoanedSampleAllocation { get; }

        public bool InitializeWriterLoanedSample { get; }

        /// <summary>Evaluated on each access, taken from Publication.DataWriterQos.Default.WriterResourceLimits.</summary>
        public static DataWriterResourceLimits Default => Publication.DataWriterQos.Default.WriterResourceLimits;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public DataWriterResourceLimits With(Action<DataWriterResourceLimitsBuilder> build)
        {
            // Seeds a local builder from this policy so the callback edits only what it needs. The
            // builder is dropped after Build. A null build throws at the call, and an exception
            // from the callback propagates with this instance unchanged.
            var builder = new DataWriterResourceLimitsBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DataWriterResourceLimitsQosPolicy native)
        {
            // Mirrors the native constructor field for field. A property read by one side but not
            // written by the other would be lost on a native round trip. Since unlisted fields
            // keep their content, the struct passed in should already hold valid values for them.
            native.initial_concurrent_blocking_threads = InitialConcurrentBlockingThreads;
            native.max_concurrent_blocking_threads = MaxConcurrentBlockingThreads;
            native.max_remote_reader_filters = MaxRemoteReaderFilters;
            native.initial_batches = InitialBatches;
            native.max_batches = MaxBatches;
            native.cookie_max_length = CookieMaxLength;
            // Reverse of the cast in the native constructor. An InstanceReplacement outside the
            // named members is written as its raw number without any check.
            native.instance_replacement = (DDS_DataWriterResourceLimitsInstanceReplacementKind)InstanceReplacement;
            native.replace_empty_instances = ReplaceEmptyInstances.ToNative();
            native.autoregister_instances = AutoregisterInstances.ToNative();
            native.initial_virtual_writers = InitialVirtualWriters;
            native.max_virtual_writers = MaxVirtualWriters;
            native.max_remote_readers = MaxRemoteReaders;
            native.max_app_ack_remote_readers = MaxAppAckRemoteReaders;
            native.initial_active_topic_queries = InitialActiveTopicQueries;
            native.max_active_topic_queries = MaxActiveTopicQueries;
            // The allocation settings write into the existing nested native struct through ref
            // rather than replacing it.
            WriterLoanedSampleAllocation.ToNative(ref native.writer_loaned_sample_allocation);
            native.initialize_writer_loaned_sample = InitializeWriterLoanedSample.ToNative();
        }

        /// <summary>
        /// Feeds the same 17 properties that Equals compares, including the internal
        /// CookieMaxLength, so equal policies always hash equal. The order of the Add calls changes
        /// the value but not that rule.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(InitialConcurrentBlockingThreads);
            hash.Add(MaxConcurrentBlockingThreads);
            hash.Add(MaxRemoteReaderFilters);
            hash.Add(InitialBatches);
            hash.Add(MaxBatches);
            hash.Add(CookieMaxLength);
            hash.Add(InstanceReplacement);
            hash.Add(ReplaceEmptyInstances);
            hash.Add(AutoregisterInstances);
            hash.Add(InitialVirtualWriters);
            hash.Add(MaxVirtualWriters);
            hash.Add(MaxRemoteReaders);
            hash.Add(MaxAppAckRemoteReaders);
            hash.Add(InitialActiveTopicQueries);
            hash.Add(MaxActiveTopicQueries);
            hash.Add(WriterLoanedSampleAllocation);
            hash.Add(InitializeWriterLoanedSample);
            return hash.ToHashCode();
        }

        /// <summary>
        /// as turns an argument of any other type into null, which the typed Equals rejects, just
        /// as it rejects a null argument.
        /// </summary>
        public override bool Equals(object other) => Equals(other as DataWriterResourceLimits);

        public bool Equals(DataWriterResourceLimits other)
        {
            // The null check runs before the reference shortcut, so a null never reaches the
            // property comparison below.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Properties are compared in declaration order, and && stops at the first unequal one.
            // WriterLoanedSampleAllocation is decided by the Equals of AllocationSettings.
            return InitialConcurrentBlockingThreads.Equals(other.InitialConcurrentBlockingThreads)
                && MaxConcurrentBlockingThreads.Equals(other.MaxConcurrentBlockingThreads)
                && MaxRemoteReaderFilters.Equals(other.MaxRemoteReaderFilters)
                && InitialBatches.Equals(other.InitialBatches)
                && MaxBatches.Equals(other.MaxBatches)
                && CookieMaxLength.Equals(other.CookieMaxLength)
                && InstanceReplacement.Equals(other.InstanceReplacement)
                && ReplaceEmptyInstances.Equals(other.ReplaceEmptyInstances)
                && AutoregisterInstances.Equals(other.AutoregisterInstances)
                && InitialVirtualWriters.Equals(other.InitialVirtualWriters)
                && MaxVirtualWriters.Equals(other.MaxVirtualWriters)
                && MaxRemoteReaders.Equals(other.MaxRemoteReaders)
                && MaxAppAckRemoteReaders.Equals(other.MaxAppAckRemoteReaders)
                && InitialActiveTopicQueries.Equals(other.InitialActiveTopicQueries)
                && MaxActiveTopicQueries.Equals(other.MaxActiveTopicQueries)
                && WriterLoanedSampleAllocation.Equals(other.WriterLoanedSampleAllocation)
                && InitializeWriterLoanedSample.Equals(other.InitializeWriterLoanedSample);
        }
    }
}
