/*
 * Wraps the native inconsistent topic status as one EventCount<int> made from a total and its
 * change, with value equality over that single property.
 */
using System;

namespace Renlarex.Dds.Core.Status
{
    public sealed class InconsistentTopicStatus : IEquatable<InconsistentTopicStatus>
    {
        public Omg.Dds.Core.Status.EventCount<int> TotalCount { get; }

        internal InconsistentTopicStatus(
            ref NativeInterface.Generated.DDS_InconsistentTopicStatus native)
        {
            // Uses the EventCount constructor directly instead of the tuple conversion; both take
            // the total first, then the change.
            TotalCount = new Omg.Dds.Core.Status.EventCount<int>(
                native.total_count, native.total_count_change);
        }

        public override bool Equals(object other)
        {
            return Equals(other as InconsistentTopicStatus);
        }

        /// <summary>
        /// HashCode.Combine over the one property gives the same hash for any two instances that
        /// Equals treats as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(TotalCount);
        }

        /// <summary>
        /// Null is never equal; a different instance is equal when its TotalCount matches.
        /// </summary>
        public bool Equals(InconsistentTopicStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return TotalCount.Equals(other.TotalCount);
        }

        public override string ToString() {
            return $"[Total = {TotalCount}]";
        }
    }
}
