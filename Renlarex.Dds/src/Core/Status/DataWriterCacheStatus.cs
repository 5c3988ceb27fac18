/*
 * Copies the native data writer cache status struct into eight long properties, each a current
 * count or its peak, and compares two instances by value. The constructor is a direct
 * field-by-field copy with no conversion. GetHashCode and Equals each read all eight properties,
 * so an instance is equal to another only when every count and every peak matches.
 */
using System;

namespace Renlarex.Dds.Core.Status
{
    /// <summary>
    /// Sealed, so Equals(object) accepts only this exact type.
    /// </summary>
    public sealed class DataWriterCacheStatus : IEquatable<DataWriterCacheStatus>
    {
        public long SampleCountPeak { get; }
        public long SampleCount { get; }
        public long AliveInstanceCount { get; }
        public long AliveInstanceCountPeak { get; }
        public long DisposedInstanceCount { get; }
        public long DisposedInstanceCountPeak { get; }
        public long UnregisteredInstanceCount { get; }
        public long UnregisteredInstanceCountPeak { get; }

        /// <summary>
        /// Reads the native struct by ref and copies each field without conversion or checking; a
        /// negative or inconsistent native value is kept as it is.
        /// </summary>
        internal DataWriterCacheStatus(
            ref NativeInterface.Generated.DDS_DataWriterCacheStatus native)
        {
            SampleCountPeak = native.sample_count_peak;
            SampleCount = native.sample_count;
            AliveInstanceCount = native.alive_instance_count;
            AliveInstanceCountPeak = native.alive_instance_count_peak;
            DisposedInstanceCount = native.disposed_instance_count;
            DisposedInstanceCountPeak = native.disposed_instance_count_peak;
            UnregisteredInstanceCount = native.unregistered_instance_count;
            UnregisteredInstanceCountPeak = native.unregistered_instance_count_peak;
        }

        /// <summary>
        /// Hashes all eight counts in declaration order. Keep this in step with Equals whenever a
        /// property is added.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(SampleCountPeak);
            hash.Add(SampleCount);
            hash.Add(AliveInstanceCount);
            hash.Add(AliveInstanceCountPeak);
            hash.Add(DisposedInstanceCount);
            hash.Add(DisposedInstanceCountPeak);
            hash.Add(UnregisteredInstanceCount);
            hash.Add(UnregisteredInstanceCountPeak);
            return hash.ToHashCode();
        }

        /// <summary>
        /// A null argument or any other type turns into null through "as" and yields false.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as DataWriterCacheStatus);
        }

        /// <summary>
        /// Returns false for null and true for the same reference. Otherwise every current count
        /// and every peak must match.
        /// </summary>
        public bool Equals(DataWriterCacheStatus other)
        {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) return true;

            return SampleCountPeak == other.SampleCountPeak
                && SampleCount == other.SampleCount
                && AliveInstanceCount == other.AliveInstanceCount
                && AliveInstanceCountPeak == other.AliveInstanceCountPeak
                && DisposedInstanceCount == other.DisposedInstanceCount
                && DisposedInstanceCountPeak == other.DisposedInstanceCountPeak
                && UnregisteredInstanceCount == other.UnregisteredInstanceCount
                && UnregisteredInstanceCountPeak == other.UnregisteredInstanceCountPeak;
        }

        /// <summary>
        /// Lists only the four current counts; the peaks are hidden behind the ellipsis.
        /// </summary>
        public override string ToString() {
            return $"[SampleCount = {SampleCount}, "
                + $"AliveInstanceCount = {AliveInstanceCount}, "
                + $"DisposedInstanceCount = {DisposedInstanceCount}, "
                + $"UnregisteredInstanceCount = {UnregisteredInstanceCount}, ...]";
        }
    }
}
