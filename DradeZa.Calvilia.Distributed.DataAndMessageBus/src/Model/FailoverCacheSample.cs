/*
 * Holds one cached sample with its deletion flag, timestamp, write parameters and publisher.
 * Equality makes two entries match when the flag agrees, the samples are equal and both name the
 * very same publisher instance.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using Renlarex.Dds.Publication;


namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class FailoverCacheSample : IEquatable<FailoverCacheSample>
    {
        public object Sample { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime DateTime { get; set; }

        public WriteParams WParams { get; set; }

        public AbstractPublisher DataPublisher { get; set; }

        public bool Equals(FailoverCacheSample other)
        {
            // The class declares no == operator, so this compares references, and an entry always
            // equals itself.
            if (this == other)
            {
                return true;
            }

            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (this.IsDeleted != other.IsDeleted)
            {
                return false;
            }

            // Covers both samples being the same reference, including both null; the publishers
            // must then be the same instance, not merely equal.
            if (Sample == other.Sample && ReferenceEquals(DataPublisher, other.DataPublisher))
            {
                return true;
            }

            if (Sample == null)
            {
                return false;
            }

            if (other.Sample == null)
            {
                return false;
            }

            // DateTime and WParams never take part, so two entries that differ only in timestamp
            // or write parameters compare equal.
            return Sample.Equals(other.Sample) && ReferenceEquals(DataPublisher, other.DataPublisher);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FailoverCacheSample);
        }

        public override int GetHashCode()
        {
            // Leaving DataPublisher out keeps the hash consistent with Equals, since equal entries
            // always share IsDeleted and equal samples.
            return HashCode.Combine<object, bool>(Sample, IsDeleted);
        }
    }
}
