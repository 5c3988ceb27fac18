/*
 * Describes persistent storage options as an immutable set of eleven values. These are four flags,
 * optional file and trace file names, journal and synchronization kinds, two nested allocation
 * settings and a reader checkpoint frequency. A PersistentStorageSettingsBuilder supplies the
 * values through the internal constructor, normally via With. The native constructor and ToNative
 * map each field one to one with the native struct, converting the booleans and casting the enums.
 * The default comes from the durability policy of the reader QoS, and equality and hashing cover
 * every field.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Renlarex.Utility;
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.Subscription;

    public sealed class PersistentStorageSettings : IEquatable<PersistentStorageSettings>
    {
        public bool Enable { get; }

        /// <summary>
        /// May be null. Equals compares it with the string operator, so two null names count as
        /// equal.
        /// </summary>
        [MaybeNull]
        public string FileName { get; }

        [MaybeNull]
        public string TraceFileName { get; }

        public PersistentJournalKind JournalKind { get; }

        public PersistentSynchronizationKind SynchronizationKind { get; }

        public bool Vacuum { get; }

        public bool Restore { get; }

        public AllocationSettings WriterInstanceCacheAllocation { get; }
         
        public AllocationSettings WriterSampleCacheAllocation { get; }

        public bool WriterMemoryState { get; }

        public uint ReaderCheckpointFrequency { get; }

        #region Constructors

        internal PersistentStorageSettings(
            PersistentStorageSettingsBuilder data)
        {
            Enable = data.Enable;
            FileName = data.FileName;
            TraceFileName = data.TraceFileName;
            JournalKind = data.JournalKind;
            SynchronizationKind = data.SynchronizationKind;
            Vacuum = data.Vacuum;
            Restore = data.Restore;
            // The nested allocation builders are built here, so this instance holds finished
            // AllocationSettings values rather than the builder's mutable state.
            WriterInstanceCacheAllocation = data.WriterInstanceCacheAllocation.Build();
            WriterSampleCacheAllocation = data.WriterSampleCacheAllocation.Build();
            WriterMemoryState = data.WriterMemoryState;
            ReaderCheckpointFrequency = data.ReaderCheckpointFrequency;
        }

        #endregion Constructors

        #region NativeHandling

        internal PersistentStorageSettings(
            ref DDS_PersistentStorageSettings native)
        {
            Enable = native.enable.FromNative();
            FileName = StringHelper.FromNative(native.file_name);
            TraceFileName = StringHelper.FromNative(native.trace_file_name);
            // Both enum casts are unchecked; a native value outside the managed enum is kept as
            // its number.
            JournalKind = (PersistentJournalKind) native.journal_kind;
            SynchronizationKind = (PersistentSynchronizationKind) native.synchronization_kind;
            Vacuum = native.vacuum.FromNative();
            Restore = native.restore.FromNative();
            // Each nested allocation is read by its own native constructor, which takes the
            // sub-struct by reference.
            WriterInstanceCacheAllocation = new AllocationSettings(
                ref native.writer_instance_cache_allocation);
            WriterSampleCacheAllocation = new AllocationSettings(
                ref native.writer_sample_cache_allocation);
            WriterMemoryState = native.writer_memory_state.FromNative();
            ReaderCheckpointFrequency = native.reader_checkpoint_frequency;
        }

        internal void ToNative(
            ref DDS_PersistentStorageSettings native)
        {
            native.enable = Enable.ToNative();
            StringHelper.ToNative(FileName, ref native.file_name);
            StringHelper.ToNative(TraceFileName, ref native.trace_file_name);
            native.journal_kind = (DDS_PersistentJournalKind) JournalKind;
            native.synchronization_kind = (DDS_PersistentSynchronizationKind) SynchronizationKind;
            native.vacuum = Vacuum.ToNative();
            native.restore = Restore.ToNative();
            // Each nested allocation writes itself into its native sub-struct in place.
            WriterInstanceCacheAllocation.ToNative(
                ref native.writer_instance_cache_allocation);
            WriterSampleCacheAllocation.ToNative(
                ref native.writer_sample_cache_allocation);
            native.writer_memory_state = WriterMemoryState.ToNative();
            native.reader_checkpoint_frequency = ReaderCheckpointFrequency;            
        }
        #endregion NativeHandling

        #region ObjectOverridables

        public override bool Equals(object? other)
            => Equals(other as PersistentStorageSettings);

        /// <summary>
        /// Uses the HashCode accumulator because eleven values exceed the eight arguments
        /// HashCode.Combine accepts. The nested allocations contribute their own hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = default;

            hash.Add(Enable);
            hash.Add(FileName);
            hash.Add(TraceFileName);
            hash.Add(JournalKind);
            hash.Add(SynchronizationKind);
            hash.Add(Vacuum);
            hash.Add(Restore);
            hash.Add(WriterInstanceCacheAllocation);
            hash.Add(WriterSampleCacheAllocation);
            hash.Add(WriterMemoryState);
            hash.Add(ReaderCheckpointFrequency);

            return hash.ToHashCode();
        }

        public bool Equals(PersistentStorageSettings? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Nested allocations are compared with Equals and the other fields with ==, which
            // compares strings by value.
            return 
                (Enable == other.Enable)
                && (FileName == other.FileName)
                && (TraceFileName == other.TraceFileName)
                && (JournalKind == other.JournalKind)
                && (SynchronizationKind == other.SynchronizationKind)
                && (Vacuum == other.Vacuum)
                && (Restore == other.Restore)
                && WriterInstanceCacheAllocation.Equals(other.WriterInstanceCacheAllocation)
                && WriterSampleCacheAllocation.Equals(other.WriterSampleCacheAllocation)
                && (WriterMemoryState == other.WriterMemoryState)
                && (ReaderCheckpointFrequency == other.ReaderCheckpointFrequency);
        }

        /// <summary>
        /// Evaluated on every access; it reads the durability default of DataReaderQos each time
        /// instead of caching it.
        /// </summary>
        public static PersistentStorageSettings Default
            => DataReaderQos.Default.Durability.StorageSettings;

        #endregion ObjectOverridables

        /// <summary>
        /// Returns a new instance built from a builder seeded with these values; this instance
        /// stays unchanged.
        /// </summary>
        public PersistentStorageSettings With(
            Action<PersistentStorageSettingsBuilder> build)
        {
            var builder = new PersistentStorageSettingsBuilder(this);

            build(builder);

            return builder.Build();
        }
    }
}
