/*
 * Turns one native data writer protocol status struct into an immutable managed snapshot that
 * compares by value. The constructor pairs each native total with its _change field to build 13
 * EventCount<long> values. It converts seven sequence numbers through FromNative, wraps one
 * subscription handle in an InstanceHandle, and copies the int window size and six fragment
 * counters directly. GetHashCode and Equals both cover all 28 properties in the same order. Unlike
 * the reader status, this type also holds a handle, and that handle takes part in equality through
 * its own Equals.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Status
{
    /// <summary>
    /// Sealed, so the "as" cast in Equals(object) matches only this exact type.
    /// </summary>
    public sealed class DataWriterProtocolStatus : IEquatable<DataWriterProtocolStatus>
    {
        /// <summary>
        /// Each EventCount property pairs a native total with the native field of the same name
        /// ending in _change.
        /// </summary>
        public Omg.Dds.Core.Status.EventCount<long> PushedSampleCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> PushedSampleBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentHeartbeatCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentHeartbeatBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> PulledSampleCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> PulledSampleBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedAckCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedAckBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedNackCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> ReceivedNackBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentGapCount { get; }
        public Omg.Dds.Core.Status.EventCount<long> SentGapBytes { get; }
        public Omg.Dds.Core.Status.EventCount<long> RejectedSampleCount { get; }

        /// <summary>
        /// SendWindowSize is the only int property here; the other plain values are long.
        /// </summary>
        public int SendWindowSize { get; }
        public long FirstAvailableSampleSequenceNumber { get; }
        public long LastAvailableSampleSequenceNumber { get; }
        /// <summary>
        /// The virtual sequence number properties are kept apart from the ordinary ones, and each
        /// group comes from its own native field.
        /// </summary>
        public long FirstUnacknowledgedSampleSequenceNumber { get; }
        public long FirstAvailableSampleVirtualSequenceNumber { get; }
        public long LastAvailableSampleVirtualSequenceNumber { get; }
        public long FirstUnacknowledgedSampleVirtualSequenceNumber { get; }
        /// <summary>
        /// Stored as an InstanceHandle rather than a number, so equality depends on
        /// InstanceHandle.Equals.
        /// </summary>
        public InstanceHandle FirstUnacknowledgedSampleSubscriptionHandle { get; }
        public long FirstUnelapsedKeepDurationSampleSequenceNumber { get; }
        public long PushedFragmentCount { get; }
        public long PushedFragmentBytes { get; }
        public long PulledFragmentCount { get; }
        public long PulledFragmentBytes { get; }
        public long ReceivedNackFragmentCount { get; }
        public long ReceivedNackFragmentBytes { get; }

        /// <summary>
        /// Reads the native struct passed by ref; after construction no property refers back to the
        /// native memory through a long or an EventCount.
        /// </summary>
        internal DataWriterProtocolStatus(
            ref NativeInterface.Generated.DDS_DataWriterProtocolStatus native)
        {
            // Each tuple (total, change) becomes an EventCount through the implicit conversion
            // that EventCount supplies.
            PushedSampleCount = (
                native.pushed_sample_count,
                native.pushed_sample_count_change);

            PushedSampleBytes = (
                native.pushed_sample_bytes,
                native.pushed_sample_bytes_change);

            SentHeartbeatCount = (
                native.sent_heartbeat_count,
                native.sent_heartbeat_count_change);

            SentHeartbeatBytes = (
                native.sent_heartbeat_bytes,
                native.sent_heartbeat_bytes_change);

            PulledSampleCount = (
                native.pulled_sample_count,
                native.pulled_sample_count_change);

            PulledSampleBytes = (
                native.pulled_sample_bytes,
                native.pulled_sample_bytes_change);

            ReceivedAckCount = (
                native.received_ack_count,
                native.received_ack_count_change);

            ReceivedAckBytes = (
                native.received_ack_bytes,
                native.received_ack_bytes_change);

            ReceivedNackCount = (
                native.received_nack_count,
                native.received_nack_count_change);

            ReceivedNackBytes = (
                native.received_nack_bytes,
                native.received_nack_bytes_change);

            SentGapCount = (
                native.sent_gap_count,
                native.sent_gap_count_change);

            SentGapBytes = (
                native.sent_gap_bytes,
                native.sent_gap_bytes_change);

            RejectedSampleCount = (
                native.rejected_sample_count,
                native.rejected_sample_count_change);

            SendWindowSize =
                native.send_window_size;

            // The six sequence number fields that follow, including the virtual ones, pass through
            // the same FromNative extension.
            FirstAvailableSampleSequenceNumber =
                native.first_available_sample_sequence_number.FromNative();

            LastAvailableSampleSequenceNumber =
                native.last_available_sample_sequence_number.FromNative();

            FirstUnacknowledgedSampleSequenceNumber =
                native.first_unacknowledged_sample_sequence_number.FromNative();

            FirstAvailableSampleVirtualSequenceNumber =
                native.first_available_sample_virtual_sequence_number.FromNative();

            LastAvailableSampleVirtualSequenceNumber =
                native.last_available_sample_virtual_sequence_number.FromNative();

            FirstUnacknowledgedSampleVirtualSequenceNumber =
                native.first_unacknowledged_sample_virtual_sequence_number.FromNative();

            // This handle is built from the native field by ref, unlike the by-value
            // InstanceHandle constructor used elsewhere.
            FirstUnacknowledgedSampleSubscriptionHandle =
                new InstanceHandle(ref native.first_unacknowledged_sample_subscription_handle);

            // The keep-duration sequence number also passes through FromNative, even though it
            // comes after the handle in the property list.
            FirstUnelapsedKeepDurationSampleSequenceNumber =
                native.first_unelapsed_keep_duration_sample_sequence_number.FromNative();

            // The six fragment counters are copied directly without conversion.
            PushedFragmentCount =
                native.pushed_fragment_count;

            PushedFragmentBytes =
                native.pushed_fragment_bytes;

            PulledFragmentCount =
                native.pulled_fragment_count;

            PulledFragmentBytes =
                native.pulled_fragment_bytes;

            ReceivedNackFragmentCount =
                native.received_nack_fragment_count;

            ReceivedNackFragmentBytes =
                native.received_nack_fragment_bytes;
        }

        /// <summary>
        /// Adds all 28 properties, including the handle, in the order Equals checks them; the two
        /// must stay in step so that equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(PushedSampleCount);
            hash.Add(PushedSampleBytes);
            hash.Add(SentHeartbeatCount);
            hash.Add(SentHeartbeatBytes);
            hash.Add(PulledSampleCount);
            hash.Add(PulledSampleBytes);
            hash.Add(ReceivedAckCount);
            hash.Add(ReceivedAckBytes);
            hash.Add(ReceivedNackCount);
            hash.Add(ReceivedNackBytes);
            hash.Add(SentGapCount);
            hash.Add(SentGapBytes);
            hash.Add(RejectedSampleCount);
            hash.Add(SendWindowSize);
            hash.Add(FirstAvailableSampleSequenceNumber);
            hash.Add(LastAvailableSampleSequenceNumber);
            hash.Add(FirstUnacknowledgedSampleSequenceNumber);
            hash.Add(FirstAvailableSampleVirtualSequenceNumber);
            hash.Add(LastAvailableSampleVirtualSequenceNumber);
            hash.Add(FirstUnacknowledgedSampleVirtualSequenceNumber);
            hash.Add(FirstUnacknowledgedSampleSubscriptionHandle);
            hash.Add(FirstUnelapsedKeepDurationSampleSequenceNumber);
            hash.Add(PushedFragmentCount);
            hash.Add(PushedFragmentBytes);
            hash.Add(PulledFragmentCount);
            hash.Add(PulledFragmentBytes);
            hash.Add(ReceivedNackFragmentCount);
            hash.Add(ReceivedNackFragmentBytes);
            return hash.ToHashCode();
        }

        /// <summary>
        /// A null argument or another type becomes null through "as", and the typed overload
        /// returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DataWriterProtocolStatus);
        }

        /// <summary>
        /// Checks for null first, then reference identity, then each property in turn, stopping at
        /// the first mismatch; the handle is compared with Equals rather than ==.
        /// </summary>
        public bool Equals(DataWriterProtocolStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return PushedSampleCount.Equals(other.PushedSampleCount)
                && PushedSampleBytes.Equals(other.PushedSampleBytes)
                && SentHeartbeatCount.Equals(other.SentHeartbeatCount)
                && SentHeartbeatBytes.Equals(other.SentHeartbeatBytes)
                && PulledSampleCount.Equals(other.PulledSampleCount)
                && PulledSampleBytes.Equals(other.PulledSampleBytes)
                && ReceivedAckCount.Equals(other.ReceivedAckCount)
                && ReceivedAckBytes.Equals(other.ReceivedAckBytes)
                && ReceivedNackCount.Equals(other.ReceivedNackCount)
                && ReceivedNackBytes.Equals(other.ReceivedNackBytes)
                && SentGapCount.Equals(other.SentGapCount)
                && SentGapBytes.Equals(other.SentGapBytes)
                && RejectedSampleCount.Equals(other.RejectedSampleCount)
                && SendWindowSize == other.SendWindowSize
                && FirstAvailableSampleSequenceNumber == other.FirstAvailableSampleSequenceNumber
                && LastAvailableSampleSequenceNumber == other.LastAvailableSampleSequenceNumber
                && FirstUnacknowledgedSampleSequenceNumber == other.FirstUnacknowledgedSampleSequenceNumber
                && FirstAvailableSampleVirtualSequenceNumber == other.FirstAvailableSampleVirtualSequenceNumber
                && LastAvailableSampleVirtualSequenceNumber == other.LastAvailableSampleVirtualSequenceNumber
                && FirstUnacknowledgedSampleVirtualSequenceNumber == other.FirstUnacknowledgedSampleVirtualSequenceNumber
                && FirstUnacknowledgedSampleSubscriptionHandle.Equals(other.FirstUnacknowledgedSampleSubscriptionHandle)
                && FirstUnelapsedKeepDurationSampleSequenceNumber == other.FirstUnelapsedKeepDurationSampleSequenceNumber
                && PushedFragmentCount == other.PushedFragmentCount
                && PushedFragmentBytes == other.PushedFragmentBytes
                && PulledFragmentCount == other.PulledFragmentCount
                && PulledFragmentBytes == other.PulledFragmentBytes
                && ReceivedNackFragmentCount == other.ReceivedNackFragmentCount
                && ReceivedNackFragmentBytes == other.ReceivedNackFragmentBytes;
        }

        /// <summary>
        /// Shows just two counters, so the string cannot tell apart statuses that differ elsewhere.
        /// </summary>
        public override string ToString() {
            return $"[PushedSampleCount = {PushedSampleCount}, "
                + $"ReceivedAckCount = {ReceivedAckCount}, ...]";
        }
    }
}
