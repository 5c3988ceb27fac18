/*
 * Snapshots the native liveliness changed status as alive and not-alive EventCount<int> pairs plus
 * the last publication handle. Equality and hashing cover all three properties.
 */
using System;

namespace Renlarex.Dds.Core.Status
{
    public sealed class LivelinessChangedStatus : IEquatable<LivelinessChangedStatus>
    {
        public Omg.Dds.Core.Status.EventCount<int> AliveCount { get; }
        public Omg.Dds.Core.Status.EventCount<int> NotAliveCount { get; }
        /// <summary>
        /// Compared through InstanceHandle.Equals, so equality of the whole status depends on how
        /// the handle defines equality.
        /// </summary>
        public InstanceHandle LastPublicationHandle { get; }

        internal LivelinessChangedStatus(
            ref NativeInterface.Generated.DDS_LivelinessChangedStatus native)
        {
            AliveCount = new Omg.Dds.Core.Status.EventCount<int>(
                native.alive_count, native.alive_count_change);

            NotAliveCount = new Omg.Dds.Core.Status.EventCount<int>(
                native.not_alive_count, native.not_alive_count_change);

            // This handle is built from the native field passed by value, not by ref.
            LastPublicationHandle = new InstanceHandle(native.last_publication_handle);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(AliveCount);
            hash.Add(NotAliveCount);
            hash.Add(LastPublicationHandle);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as LivelinessChangedStatus);
        }

        /// <summary>
        /// Null gives false and the same reference gives true; otherwise both counts and the handle
        /// must all match.
        /// </summary>
        public bool Equals(LivelinessChangedStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return AliveCount.Equals(other.AliveCount)
                && NotAliveCount.Equals(other.NotAliveCount)
                && LastPublicationHandle.Equals(other.LastPublicationHandle);
        }

        /// <summary>
        /// Leaves the handle out of the string, so statuses that differ only in the handle print
        /// the same.
        /// </summary>
        public override string ToString()
        {
            return $"[AliveCount = {AliveCount}, "
                + $"NotAliveCount = {NotAliveCount}, ...]";
        }
    }
}
