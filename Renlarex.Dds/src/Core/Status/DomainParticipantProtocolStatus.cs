/*
 * Holds the corrupted-message counter and the timestamp of the last corrupted message for a domain
 * participant, and compares them by value. There are two constructors: one takes ready-made
 * managed values through in parameters, and the other builds them from the native struct. Equality
 * and hashing use both properties.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Status
{
    /// <summary>
    /// Declares a typed Equals without listing IEquatable, so generic collections that look for
    /// that interface fall back to Equals(object).
    /// </summary>
    public sealed class DomainParticipantProtocolStatus
    {
        public Omg.Dds.Core.Status.EventCount<long> CorruptedRtpsMessageCount { get; }
        public Omg.Dds.Core.Time LastCorruptedMessageTimestamp { get; }

        /// <summary>
        /// Takes already-converted values through in parameters, which are read-only references;
        /// they are stored unchanged.
        /// </summary>
        internal DomainParticipantProtocolStatus(
            in Omg.Dds.Core.Status.EventCount<long> corrupt_rtps_message_count,
            in Omg.Dds.Core.Time last_corrupted_message_timestamp) {

            CorruptedRtpsMessageCount = corrupt_rtps_message_count;
            LastCorruptedMessageTimestamp = last_corrupted_message_timestamp;
        }

        /// <summary>
        /// Builds the counter from the native total and change fields, and converts the timestamp
        /// with FromNative.
        /// </summary>
        internal DomainParticipantProtocolStatus(
            ref NativeInterface.Generated.DDS_DomainParticipantProtocolStatus native) {

            CorruptedRtpsMessageCount = (
                native.corrupted_rtps_message_count,
                native.corrupted_rtps_message_count_change);

            LastCorruptedMessageTimestamp = native.last_corrupted_message_timestamp.FromNative();
        }

        public override bool Equals(object other) {
            return Equals(other as DomainParticipantProtocolStatus);
        }
        public override int GetHashCode() {
            HashCode hash = new HashCode();
            hash.Add(CorruptedRtpsMessageCount);
            hash.Add(LastCorruptedMessageTimestamp);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Null gives false and the same reference gives true; otherwise both the counter and the
        /// timestamp must match.
        /// </summary>
        public bool Equals(DomainParticipantProtocolStatus other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return CorruptedRtpsMessageCount.Equals(other.CorruptedRtpsMessageCount)
                && LastCorruptedMessageTimestamp.Equals(other.LastCorruptedMessageTimestamp);
        }

        public override string ToString() {
            return $"[CorruptedRtpsMessageCount = {CorruptedRtpsMessageCount}, "
                + $"LastCorruptedMessageTimestamp = {LastCorruptedMessageTimestamp}]";
        }
    }
}
