/*
 * Wraps the native liveliness lost status as one EventCount<int> built from a (total, change)
 * tuple, with value equality over that single count.
 */
using System;

namespace Renlarex.Dds.Core.Status
{
    public sealed class LivelinessLostStatus : IEquatable<LivelinessLostStatus>
    {
        public Omg.Dds.Core.Status.EventCount<int> TotalCount { get; }

        internal LivelinessLostStatus(ref NativeInterface.Generated.DDS_LivelinessLostStatus native)
        {
            // Relies on EventCount's implicit conversion from a tuple; the total is the first
            // element and the change is the second.
            TotalCount = (native.total_count, native.total_count_change);
        }

        /// <summary>
        /// Returns the count's own hash, which matches Equals because equality depends only on
        /// TotalCount.
        /// </summary>
        public override int GetHashCode() {
            return TotalCount.GetHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as LivelinessLostStatus);
        }

        /// <summary>
        /// Null is never equal; otherwise the result is TotalCount.Equals.
        /// </summary>
        public bool Equals(LivelinessLostStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return TotalCount.Equals(other.TotalCount);
        }

        public override string ToString()
        {
            return $"[TotalCount = {TotalCount}]";
        }
    }
}
