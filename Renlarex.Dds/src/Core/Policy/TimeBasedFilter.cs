/*
 * Immutable managed form of the native time-based filter policy, holding only a minimum separation
 * duration. It converts to and from the native struct with the Duration helpers, and With derives
 * a changed copy through TimeBasedFilterBuilder.
 */
using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class TimeBasedFilter : IEquatable<TimeBasedFilter>
    {
        public Omg.Dds.Core.Duration MinimumSeparation { get; }

        /// <summary>
        /// Read from DataReaderQos.Default on every access rather than stored here, so it always
        /// matches whatever that default returns.
        /// </summary>
        public static TimeBasedFilter Default => DataReaderQos.Default.TimeBasedFilter;

        public TimeBasedFilter(Omg.Dds.Core.Duration minSeparation)
        {
            this.MinimumSeparation = minSeparation;
        }

        internal TimeBasedFilter(TimeBasedFilterBuilder data)
        {
            this.MinimumSeparation = data.MinimumSeparation;
        }

        internal TimeBasedFilter(ref native::DDS_TimeBasedFilterQosPolicy native)
        {
            this.MinimumSeparation = native.minimum_separation.FromNative();
        }

        public TimeBasedFilter With(Action<TimeBasedFilterBuilder> build)
        {
            var builder = new TimeBasedFilterBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes only the duration field, in place, into the native struct the caller supplies.
        /// </summary>
        internal void ToNative(ref native::DDS_TimeBasedFilterQosPolicy native)
        {
            MinimumSeparation.ToNative(ref native.minimum_separation);

        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(MinimumSeparation);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => this.Equals(other as TimeBasedFilter);

        /// <inheritdoc />
        public bool Equals(TimeBasedFilter other)
        {
            // A null argument compares unequal, and so does an object of another type, because the
            // object overload casts it to null. Otherwise the result is Duration.Equals on the
            // single field, which is also the only value the hash uses.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return MinimumSeparation.Equals(other.MinimumSeparation);
        }
    }
}
