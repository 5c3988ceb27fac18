// Missing piece of the vendored DDS library: the Database QoS policy, an immutable value
// read from and written to the native DDS_DatabaseQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Settings of the internal database of a DomainParticipant.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Database : IEquatable<Database>
    {
        /// <summary>
        /// Copies the nine builder values unchanged. Thread and the three Durations are taken as
        /// the builder holds them, and no value is range-checked, so any int the builder holds,
        /// including a negative one, reaches the policy.
        /// </summary>
        internal Database(DatabaseBuilder data)
        {
            Thread = data.Thread;
            ShutdownTimeout = data.ShutdownTimeout;
            CleanupPeriod = data.CleanupPeriod;
            ShutdownCleanupPeriod = data.ShutdownCleanupPeriod;
            InitialRecords = data.InitialRecords;
            MaxSkiplistLevel = data.MaxSkiplistLevel;
            TableAllocationBlockSize = data.TableAllocationBlockSize;
            MaxWeakReferences = data.MaxWeakReferences;
            InitialWeakReferences = data.InitialWeakReferences;
        }

        /// <summary>
        /// Reads the native struct by ref without copying it. The thread settings go through the
        /// ThreadSettings constructor, the three durations through FromNative, and the five
        /// integers are assigned unchanged.
        /// </summary>
        internal Database(ref DDS_DatabaseQosPolicy native)
        {
            Thread = new ThreadSettings(ref native.thread);
            ShutdownTimeout = native.shutdown_timeout.FromNative();
            CleanupPeriod = native.cleanup_period.FromNative();
            ShutdownCleanupPeriod = native.shutdown_cleanup_period.FromNative();
            InitialRecords = native.initial_records;
            MaxSkiplistLevel = native.max_skiplist_level;
            TableAllocationBlockSize = native.table_allocation_block_size;
            MaxWeakReferences = native.max_weak_references;
            InitialWeakReferences = native.initial_weak_references;
        }

        public ThreadSettings Thread { get; }

        public Duration ShutdownTimeout { get; }

        public Duration CleanupPeriod { get; }

        public Duration ShutdownCleanupPeriod { get; }

        public int InitialRecords { get; }

        public int MaxSkiplistLevel { get; }

        /// <summary>
        /// Internal, so hidden from callers outside the assembly. Yet it round-trips to native and
        /// takes part in Equals and GetHashCode, so two policies differing only in it compare
        /// unequal.
        /// </summary>
        internal int TableAllocationBlockSize { get; }

        public int MaxWeakReferences { get; }

        public int InitialWeakReferences { get; }

        /// <summary>Evaluated on each access, taken from Domain.DomainParticipantQos.Default.Database.</summary>
        public static Database Default => Domain.DomainParticipantQos.Default.Database;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public Database With(Action<DatabaseBuilder> build)
        {
            // The callback edits a builder seeded with this policy's values. Only the policy
            // returned by Build carries the edits, and an exception from the callback leaves no
            // new policy.
            var builder = new DatabaseBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DatabaseQosPolicy native)
        {
            // Nested values write into their native fields in place through ref, while the
            // integers are plain assignments. The order matches the native constructor, which
            // keeps the two lists easy to check against each other so no field is dropped on a
            // round trip.
            Thread.ToNative(ref native.thread);
            ShutdownTimeout.ToNative(ref native.shutdown_timeout);
            CleanupPeriod.ToNative(ref native.cleanup_period);
            ShutdownCleanupPeriod.ToNative(ref native.shutdown_cleanup_period);
            native.initial_records = InitialRecords;
            native.max_skiplist_level = MaxSkiplistLevel;
            native.table_allocation_block_size = TableAllocationBlockSize;
            native.max_weak_references = MaxWeakReferences;
            native.initial_weak_references = InitialWeakReferences;
        }

        /// <summary>
        /// Combines exactly the nine properties that Equals compares, with Thread and the Durations
        /// contributing through their own hash codes, so equal policies hash equal within one
        /// process.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(Thread);
            hash.Add(ShutdownTimeout);
            hash.Add(CleanupPeriod);
            hash.Add(ShutdownCleanupPeriod);
            hash.Add(InitialRecords);
            hash.Add(MaxSkiplistLevel);
            hash.Add(TableAllocationBlockSize);
            hash.Add(MaxWeakReferences);
            hash.Add(InitialWeakReferences);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Any argument that is not a Database becomes null through as and so compares unequal.
        /// </summary>
        public override bool Equals(object other) => Equals(other as Database);

        public bool Equals(Database other)
        {
            // Null is rejected before the reference shortcut, so the property comparison never
            // sees a null argument.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Thread and each Duration decide equality through their own Equals. The comparison
            // stops at the first property that differs.
            return Thread.Equals(other.Thread)
                && ShutdownTimeout.Equals(other.ShutdownTimeout)
                && CleanupPeriod.Equals(other.CleanupPeriod)
                && ShutdownCleanupPeriod.Equals(other.ShutdownCleanupPeriod)
                && InitialRecords.Equals(other.InitialRecords)
                && MaxSkiplistLevel.Equals(other.MaxSkiplistLevel)
                && TableAllocationBlockSize.Equals(other.TableAllocationBlockSize)
                && MaxWeakReferences.Equals(other.MaxWeakReferences)
                && InitialWeakReferences.Equals(other.InitialWeakReferences);
        }
    }
}
