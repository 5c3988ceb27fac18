/*
 * One cached sample kept for failover. It records the sample object, whether it was a delete, when
 * the entry was first made, the write parameters and the publisher that owns it.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using Renlarex.Dds.Publication;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class FailoverCacheSample: IEquatable<FailoverCacheSample>
    {
        public object Sample { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateTime { get; set; }
        public WriteParams WParams { get; set; }
        public AbstractPublisher DataPublisher { get; set; }

        /// <summary>
        /// Equality looks only at DataPublisher. For example, two entries holding different samples
        /// from the same publisher are equal, and two entries whose publisher is null are also
        /// equal.
        /// </summary>
        public bool Equals(FailoverCacheSample other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(DataPublisher, other.DataPublisher);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is FailoverCacheSample && Equals((FailoverCacheSample) obj);
        }

        public override int GetHashCode()
        {
            // A null publisher hashes to 0, which agrees with Equals treating two null publishers
            // as equal.
            return (DataPublisher != null ? DataPublisher.GetHashCode() : 0);
        }
    }
}
