/*
 * Wraps one snapshot of the native data reader protocol status struct in an immutable managed
 * object that compares by value. The internal constructor reads the native struct once. Each
 * native total and its matching _change field become one EventCount<long>, sequence numbers pass
 * through the FromNative extension, and the other counters are copied unchanged. No property
 * changes after construction, so GetHashCode and Equals always see the values the constructor
 * stored. Two instances are equal only when all 23 properties match.
 */
using System;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Status
{
    /// <summary>
    /// Sealed, so the "as" cast in Equals(object) succeeds only for this exact type and never for a
    /// subclass.
    /// </summary>
    public sealed class DataReaderProtocolStatus : IEquatable<DataReaderProtocolStatus>
    {
        /// <summary>
        /// Each EventCount property holds a native total together with the native field of the same
        /// name ending in _change, so equality compares both parts.
        /// </summary>
        public Omg.Dds.Core.Status.EventCount<long> ReceivedSampleCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedSampleBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> DuplicateSampleCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> DuplicateSampleBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedHeartbeatCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedHeartbeatBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentAckCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentAckBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentNackCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentNackBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedGapCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedGapBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> RejectedSampleCount { get; }
        /// <summary>
        /// These three hold the sequence numbers after FromNative has converted them to long, not
        /// the native representation.
        /// </summary>
        public long FirstAvailableSampleSequenceNumber { get; }
        public long LastAvailableSampleSequenceNumber { get; }
        public long LastCommittedSampleSequenceNumber { get; }
        /// <summary>
        /// Held as int, unlike the other plain counters, so a caller widening it to long loses
        /// nothing.
        /// </summary>
        public int UncommittedSampleCount { get; }
        public long OutOfRangeRejectedSampleCount { get; }
        public long ReceivedFragmentCount { get; }
        public long DroppedFragmentCount { get; }
        public long ReassembledSampleCount { get; }
        public long SentNackFragmentCount { get; }
        public long SentNackFragmentBytes { get; }

        /// <summary>
        /// The native struct is passed by ref, so the caller must supply a variable; the
        /// constructor only reads from it and keeps no reference to it afterwards.
        /// </summary>
        internal DataReaderProtocolStatus(
            ref NativeInterface.Generated.DDS_DataReaderProtocolStatus native)
        {
            // Assigning a (total, change) tuple to an EventCount property compiles only because
            // EventCount supplies an implicit conversion from such a tuple. The first element is
            // the total and the second is the change.
            ReceivedSampleCount = (
                native.received_sample_count,
                native.received_sample_count_change);

            ReceivedSampleBytes = (
                native.received_sample_bytes,
                native.received_sample_bytes_change);

            DuplicateSampleCount = (
                native.duplicate_sample_count,
                native.duplicate_sample_count_change);

            DuplicateSampleBytes = (
                native.duplicate_sample_bytes,
                native.duplicate_sample_bytes_change);

            ReceivedHeartbeatCount = (
                native.received_heartbeat_count,
                native.received_heartbeat_count_change);

            ReceivedHeartbeatBytes = (
                native.received_heartbeat_bytes,
                native.received_heartbeat_bytes_change);

            SentAckCount = (
                native.sent_ack_count,
                native.sent_ack_count_change);

            SentAckBytes = (
                native.sent_ack_bytes,
                native.sent_ack_bytes_change);

            SentNackCount = (
                native.sent_nack_count,
                native.sent_nack_count_change);

            SentNackBytes = (
                native.sent_nack_bytes,
                native.sent_nack_bytes_change);

            ReceivedGapCount = (
                native.received_gap_count,
                native.received_gap_count_change);

            ReceivedGapBytes = (
                native.received_gap_bytes,
                native.received_gap_bytes_change);

            RejectedSampleCount = (
                native.rejected_sample_count,
                native.rejected_sample_count_change);

            // FromNative comes from the NativeInterface.Helpers using and turns the native
            // sequence number into the long that the property stores.
            FirstAvailableSampleSequenceNumber =
                native.first_available_sample_sequence_number.FromNative();

            LastAvailableSampleSequenceNumber =
                native.last_available_sample_sequence_number.FromNative();

            LastCommittedSampleSequenceNumber =
                native.last_committed_sample_sequence_number.FromNative();

            // From here on the native counters are copied directly with no pairing or conversion.
            UncommittedSampleCount =
                native.uncommitted_sample_count;

            OutOfRangeRejectedSampleCount =
                native.out_of_range_rejected_sample_count;

            ReceivedFragmentCount =
                native.received_fragment_count;

            DroppedFragmentCount =
                native.dropped_fragment_count;

            ReassembledSampleCount =
                native.reassembled_sample_count;

            SentNackFragmentCount =
                native.sent_nack_fragment_count;

            SentNackFragmentBytes =
                native.sent_nack_fragment_bytes;
        }

        /// <summary>
        /// Adds the properties to the hash in the same order Equals compares them. Any property
        /// added to Equals must also be added here, so that equal instances keep equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(ReceivedSampleCount.Value);
            hash.Add(ReceivedSampleBytes);
            hash.Add(DuplicateSampleCount);
            hash.Add(DuplicateSampleBytes);
            hash.Add(ReceivedHeartbeatCount);
            hash.Add(ReceivedHeartbeatBytes);
            hash.Add(SentAckCount);
            hash.Add(SentAckBytes);
            hash.Add(SentNackCount);
            hash.Add(SentNackBytes);
            hash.Add(ReceivedGapCount);
            hash.Add(ReceivedGapBytes);
            hash.Add(RejectedSampleCount);
            hash.Add(FirstAvailableSampleSequenceNumber);
            hash.Add(LastAvailableSampleSequenceNumber);
            hash.Add(LastCommittedSampleSequenceNumber);
            hash.Add(UncommittedSampleCount);
            hash.Add(OutOfRangeRejectedSampleCount);
            hash.Add(ReceivedFragmentCount);
            hash.Add(DroppedFragmentCount);
            hash.Add(ReassembledSampleCount);
            hash.Add(SentNackFragmentCount);
            hash.Add(SentNackFragmentBytes);
            return hash.ToHashCode();
        }

        /// <summary>
        /// A null argument or an object of another type becomes null through "as", and the typed
        /// overload then returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DataReaderProtocolStatus);
        }

        /// <summary>
        /// Exits early on null and returns true at once for the same reference. Otherwise the
        /// &amp;&amp; chain stops at the first property that differs.
        /// </summary>
        public bool Equals(DataReaderProtocolStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return ReceivedSampleCount.Equals(other.ReceivedSampleCount)
                && ReceivedSampleBytes.Equals(other.ReceivedSampleBytes)
                && DuplicateSampleCount.Equals(other.DuplicateSampleCount)
                && DuplicateSampleBytes.Equals(other.DuplicateSampleBytes)
                && ReceivedHeartbeatCount.Equals(other.ReceivedHeartbeatCount)
                && ReceivedHeartbeatBytes.Equals(other.ReceivedHeartbeatBytes)
                && SentAckCount.Equals(other.SentAckCount)
                && SentAckBytes.Equals(other.SentAckBytes)
                && SentNackCount.Equals(other.SentNackCount)
                && SentNackBytes.Equals(other.SentNackBytes)
                && ReceivedGapCount.Equals(other.ReceivedGapCount)
                && ReceivedGapBytes.Equals(other.ReceivedGapBytes)
                && RejectedSampleCount.Equals(other.RejectedSampleCount)
                && FirstAvailableSampleSequenceNumber == other.FirstAvailableSampleSequenceNumber
                && LastAvailableSampleSequenceNumber == other.LastAvailableSampleSequenceNumber
                && LastCommittedSampleSequenceNumber == other.LastCommittedSampleSequenceNumber
                && UncommittedSampleCount == other.UncommittedSampleCount
                && OutOfRangeRejectedSampleCount == other.OutOfRangeRejectedSampleCount
                && ReceivedFragmentCount == other.ReceivedFragmentCount
                && DroppedFragmentCount == other.DroppedFragmentCount
                && ReassembledSampleCount == other.ReassembledSampleCount
                && SentNackFragmentCount == other.SentNackFragmentCount
                && SentNackFragmentBytes == other.SentNackFragmentBytes;
        }

        /// <summary>
        /// Prints only the two received-sample counters before the ellipsis, so two unequal
        /// statuses can produce the same string.
        /// </summary>
        public override string ToString() {
            return $"[ReceivedSampleCount = {ReceivedSampleCount}, "
                + $"ReceivedSampleBytes = {ReceivedSampleBytes}, ...]";
        }
    }
}
