using System;

using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Core.Status
{
    /// <summary>
    /// Information about the status of a <see cref="DataReader" />’s cache.
    /// </summary>
    /// <remarks>
    /// <para>The <c>DataReader</c> has two internal caches, the available data
    /// cache (referred to in the DDS specification as the 'history') and the
    /// loaned data cache.</para>
    /// 
    /// <para>Both caches are always cleared when taking data from the
    /// <c>DataReader</c>.  As soon as the <c>DataReader</c> is able to request
    /// samples beyond those in the available data cache, the loaned data cache
    /// will frequently always be empty.</para>
    /// </remarks>
    public sealed class DataReaderCacheStatus : IEquatable<DataReaderCacheStatus>
    {
        /// <summary>
        /// The cache peak of the number of samples in the unreturned loan
        /// buffer cache.
        /// </summary>
        public long SampleCountPeak { get; }

        /// <summary>
        /// <para>The number of samples in the unreturned loan
        /// buffer cache.</para>
        /// 
        /// <para>These samples are not available for a <c>read</c> or
        /// <c>take</c> operation until the loan is returned to the middleware.
        /// See <see cref="DataReader.ReturnLoan" />.</para>
        /// </summary>
        public long SampleCount { get; }

        /// <summary>
        /// The total number of samples in the available data cache that were
        /// dropped according to FRESHNESS kind and so was rejected by
        /// Source-Time-Stamp.
        /// </summary>
        public long OldSourceTimestampDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples in the available data cache that were
        /// dropped according to FRESHNESS kind and so was rejected from
        /// tolerance compared to writer related sample.
        /// </summary>
        public long ToleranceSourceTimestampDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because instance has
        /// strong ownership than samples.
        /// </summary>
        public long OwnershipDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because they were
        /// received even though they did not match the content filter configured
        /// on the <c>DataReader</c>.
        /// </summary>
        /// <seealso cref="ContentFilteredTopic" />
        public long ContentFilterDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because the number of
        /// samples the filter allows was already reached.
        /// </summary>
        public long TimeBasedFilterDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because the lifespan
        /// of those samples expired.
        /// </summary>
        public long ExpiredDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because their sample sequence numbers
        /// were already considered virtually received according to the VirtualSampleReceptionEnabled
        /// option.
        /// </summary>
        public long VirtualDuplicateDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because writer send a new sample that is
        /// different enough but has same instance stamp and same field stamps.
        /// </summary>
        public long ReplacedDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader because writer request the removal of a
        /// batch of samples.
        /// </summary>
        public long WriterRemovedBatchSampleDroppedSampleCount { get; }

        /// <summary>
        /// The total number of samples dropped by the reader from instances because newest instance
        /// sample replace them.
        /// </summary>
        public long TotalSamplesDroppedByInstanceReplacement { get; }

        /// <summary>
        /// The number of instances currently in the ALIVE state.
        /// </summary>
        /// <remarks>
        /// <para>This is the same as the instance_count field in
        /// <see cref="LivelinessChangedStatus" />.</para>
        /// 
        /// <para>This value is incremented when a DataWriter first writes a sample
        /// of this instance or a DataWriter gets matched with existed instance and
        /// it has same instance stamps. It is decremented when
        /// the content filter rejects an instance or history fall all samples and
        /// so remove instance or the information in the instance is not required
        /// any longer.</para>
        /// </remarks>
        public long AliveInstanceCount { get; }

        /// <summary>
        /// The peak of instances currently in the ALIVE state.
        /// </summary>
        /// <remarks>
        /// <para>This value is incremented when a DataWriter first writes a sample
        /// of this instance or contentfilter accept instance which match with written
        /// sample. It is decremented when th content filter rejects an instance or
        /// history fall on all samples and so that instance historyis not required any
        /// longer.</para>
        /// </remarks>
        public long AliveInstanceCountPeak { get; }

        /// <summary>
        /// The number of instances currently in the NOT_ALIVE_NO_WRITERS instance state.
        /// </summary>
        /// <remarks>
        /// <para>This is the same as the <c>not_alive_instance_count</c> field in
        /// <see cref="LivelinessChangedStatus" />.</para>
        /// 
        /// <para>This value is incremented when state of an alive instance
        /// transition to NOT_ALIVE_NO_WRITERS.
        /// It is decremented when a new sample of the instance is written, history
        /// fall all samples or the application calls
        /// <c>purge_instance_history</c>.
        /// </para>
        /// </remarks>
        public long NoWritersInstanceCount { get; }

        /// <summary>
        /// The peak of instances currently in the NOT_ALIVE_NO_WRITERS instance state.
        /// </summary>
        /// <remarks>
        /// <para>This value is incremented when state of an alive instance
        /// transition to NOT_ALIVE_NO_WRITERS.
        /// It is decremented when a new sample of the instance is written, history
        /// fall all samples or the application calls
        /// <c>purge_instance_histiory</c>.
        /// </para>
        /// </remarks>
        public long NoWritersInstanceCountPeak { get; }

        /// <summary>
        /// The number of instances in the NOT_ALIVE_DISPOSED state.
        /// </summary>
        /// <remarks>
        /// <para>This value is incremented when state of an alive instance
        /// transition to NOT_ALIVE_DISPOSED.
        /// It is decremented when a new sample of the instance is written, history
        /// fall all samples or the application calls
        /// <c>purge_instance_history</c>.
        /// </para>
        /// <para>This is the same as the total number of times the instance_state
        /// field in the SampleInfo has transitioned to NOT_ALIVE_DISPOSED_INSTANCE_STATE
        /// since the last time the reader was reset or since the beginning of time.</para>
        /// </remarks>
        public long DisposedInstanceCount { get; }

        /// <summary>
        /// The peak of instances in the NOT_ALIVE_DISPOSED state.
        /// </summary>
        /// <remarks>
        /// <para>This value is incremented when state of an alive instance
        /// transition to NOT_ALIVE_DISPOSED.
        /// It is decremented when a new sample of the instance is written, history
        /// fall all samples or the application calls
        /// <c>purge_instance_history</c>.
        /// </para>
        /// </remarks>
        public long DisposedInstanceCountPeak { get; }

        /// <summary>
        /// The number of instances in the Detached State.
        /// </summary>
        /// <remarks>
        /// This counter is incremented when there is no writer of the instance and
        /// the <c>autopurge_nowriter_samples_delay</c> period has expired when an alive Instance
        /// was in the state NOT_ALIVE_NO_WRITER.
        /// It is decremented when a new sample for Detached Instance is accepted.
        /// </remarks>
        public long DetachedInstanceCount { get; }

        /// <summary>
        /// The peak number of instances in the Detached State.
        /// </summary>
        /// <remarks>
        /// This counter is incremented when there is no writer of the instance and
        /// the <c>autopurge_nowriter_samples_delay</c> period has expired when an alive Instance
        /// was in the state NOT_ALIVE_NO_WRITER.
        /// It is decremented when a new sample for Detached Instance is accepted.
        /// </remarks>
        public long DetachedInstanceCountPeak { get; }
        
        /// <summary>
        /// The current number of compressed samples in the available data cache.
        /// </summary>
        public long CompressedSampleCount { get; }

        /// <summary>
        /// Instances come only from a native status, and there is no conversion back, no With and
        /// no Default, so this is a read-only snapshot. Every field is copied by value, so later
        /// changes to the native status do not show here. A new field must be added in four places:
        /// here, GetHashCode, Equals and, if it should be visible, ToString.
        /// </summary>
        internal DataReaderCacheStatus(ref DDS_DataReaderCacheStatus native) {
            // Peak and current values are copied as reported; nothing here checks that a count
            // stays at or below its peak.
            SampleCountPeak = native.sample_count_peak;
            SampleCount = native.sample_count;
            OldSourceTimestampDroppedSampleCount = native.old_source_timestamp_dropped_sample_count;
            ToleranceSourceTimestampDroppedSampleCount =
                native.tolerance_source_timestamp_dropped_sample_count;
            OwnershipDroppedSampleCount = native.ownership_dropped_sample_count;
            ContentFilterDroppedSampleCount = native.content_filter_dropped_sample_count;
            TimeBasedFilterDroppedSampleCount = native.time_based_filter_dropped_sample_count;
            ExpiredDroppedSampleCount = native.expired_dropped_sample_count;
            VirtualDuplicateDroppedSampleCount = native.virtual_duplicate_dropped_sample_count;
            ReplacedDroppedSampleCount = native.replaced_dropped_sample_count;
            WriterRemovedBatchSampleDroppedSampleCount =
                native.writer_removed_batch_sample_dropped_sample_count;
            TotalSamplesDroppedByInstanceReplacement =
                native.total_samples_dropped_by_instance_replacement;
            // Each instance count is followed by its peak. Keep the pairs together, and in the
            // same order in GetHashCode and Equals, so a missing half is easy to see.
            AliveInstanceCount = native.alive_instance_count;
            AliveInstanceCountPeak = native.alive_instance_count_peak;
            NoWritersInstanceCount = native.no_writers_instance_count;
            NoWritersInstanceCountPeak = native.no_writers_instance_count_peak;
            DisposedInstanceCount = native.disposed_instance_count;
            DisposedInstanceCountPeak = native.disposed_instance_count_peak;
            DetachedInstanceCount = native.detached_instance_count;
            DetachedInstanceCountPeak = native.detached_instance_count_peak;
            CompressedSampleCount = native.compressed_sample_count;
        }

        /// <summary>
        /// <para>Calculates the hash code of this object.</para>
        /// 
        /// <para>Equal objects will have the same hash code, which is calculated
        /// from all the member variables of the object.</para>
        /// </summary>
        /// <returns>The hash code of this object.</returns>
        public override int GetHashCode() {
            // Hash all 21 fields, in the order Equals compares them, so equal snapshots always
            // hash alike. HashCode is seeded per process, so the result must not be stored or
            // compared across runs.
            HashCode code = new HashCode();
            code.Add(this.SampleCountPeak);
            code.Add(this.SampleCount);
            code.Add(this.OldSourceTimestampDroppedSampleCount);
            code.Add(this.ToleranceSourceTimestampDroppedSampleCount);
            code.Add(this.OwnershipDroppedSampleCount);
            code.Add(this.ContentFilterDroppedSampleCount);
            code.Add(this.TimeBasedFilterDroppedSampleCount);
            code.Add(this.ExpiredDroppedSampleCount);
            code.Add(this.VirtualDuplicateDroppedSampleCount);
            code.Add(this.ReplacedDroppedSampleCount);
            code.Add(this.WriterRemovedBatchSampleDroppedSampleCount);
            code.Add(this.TotalSamplesDroppedByInstanceReplacement);
            code.Add(this.AliveInstanceCount);
            code.Add(this.AliveInstanceCountPeak);
            code.Add(this.NoWritersInstanceCount);
            code.Add(this.NoWritersInstanceCountPeak);
            code.Add(this.DisposedInstanceCount);
            code.Add(this.DisposedInstanceCountPeak);
            code.Add(this.DetachedInstanceCount);
            code.Add(this.DetachedInstanceCountPeak);
            code.Add(this.CompressedSampleCount);
            return code.ToHashCode();
        }

        /// <summary>
        /// Test if this object is equal to another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public override bool Equals(object other) {
            // as yields null for any other type, and Equals then returns false.
            return this.Equals(other as DataReaderCacheStatus);
        }

        /// <summary>
        /// Test if this object is equal to another
        /// <c>DataReaderCacheStatus</c> object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if they are equal, false if they are not.</returns>
        public bool Equals(DataReaderCacheStatus other) {
            // is null tests the reference itself, so a null argument is unequal without any field
            // being read.
            if (other is null) {
                return false;
            } else if (ReferenceEquals(this, other)) {
                // For the same reference, skip the 21 field comparisons.
                return true;
            } else {
                // && stops at the first differing field, so the order of the terms affects only
                // speed, never the result.
                return
                    (this.SampleCountPeak == other.SampleCountPeak) &&
                    (this.SampleCount == other.SampleCount) &&
                    (this.OldSourceTimestampDroppedSampleCount ==
                        other.OldSourceTimestampDroppedSampleCount) &&
                    (this.ToleranceSourceTimestampDroppedSampleCount ==
                        other.ToleranceSourceTimestampDroppedSampleCount) &&
                    (this.OwnershipDroppedSampleCount ==
                        other.OwnershipDroppedSampleCount) &&
                    (this.ContentFilterDroppedSampleCount ==
                        other.ContentFilterDroppedSampleCount) &&
                    (this.TimeBasedFilterDroppedSampleCount ==
                        other.TimeBasedFilterDroppedSampleCount) &&
                    (this.ExpiredDroppedSampleCount ==
                        other.ExpiredDroppedSampleCount) &&
                    (this.VirtualDuplicateDroppedSampleCount ==
                        other.VirtualDuplicateDroppedSampleCount) &&
                    (this.ReplacedDroppedSampleCount ==
                        other.ReplacedDroppedSampleCount) &&
                    (this.WriterRemovedBatchSampleDroppedSampleCount ==
                        other.WriterRemovedBatchSampleDroppedSampleCount) &&
                    (this.TotalSamplesDroppedByInstanceReplacement ==
                        other.TotalSamplesDroppedByInstanceReplacement) &&
                    (this.AliveInstanceCount == other.AliveInstanceCount) &&
                    (this.AliveInstanceCountPeak == other.AliveInstanceCountPeak) &&
                    (this.NoWritersInstanceCount == other.NoWritersInstanceCount) &&
                    (this.NoWritersInstanceCountPeak ==
                        other.NoWritersInstanceCountPeak) &&
                    (this.DisposedInstanceCount == other.DisposedInstanceCount) &&
                    (this.DisposedInstanceCountPeak == other.DisposedInstanceCountPeak) &&
                    (this.DetachedInstanceCount == other.DetachedInstanceCount) &&
                    (this.DetachedInstanceCountPeak == other.DetachedInstanceCountPeak) &&
                    (this.CompressedSampleCount == other.CompressedSampleCount);
            }
        }
        
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() {
            // This shows only five of the 21 fields and ends with "..." for the rest, so two
            // unequal objects can print alike. The labels come from nameof and follow property
            // renames. For example, SampleCount 3, peak 10, alive 2, disposed 0 and no-writers 1
            // prints "[SampleCount = 3, SampleCountPeak = 10, AliveInstanceCount = 2,
            // DisposedInstanceCount = 0, NoWritersInstanceCount = 1 ...]".
            return String.Format("[{0} = {1}, {2} = {3}, {4} = {5}, {6} = {7}, {8} = {9}"
                + " ...]",
                nameof(this.SampleCount), this.SampleCount,
                nameof(this.SampleCountPeak), this.SampleCountPeak,
                nameof(this.AliveInstanceCount), this.AliveInstanceCount,
                nameof(this.DisposedInstanceCount), this.DisposedInstanceCount,
                nameof(this.NoWritersInstanceCount), this.NoWritersInstanceCount);
        }
    }
}
