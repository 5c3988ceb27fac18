/*
 * Holds the liveliness kind, lease duration and assertions per lease duration as an immutable
 * value. It has no public constructor, so it is created only from a builder or from a native
 * struct. With seeds a builder from this instance and returns a newly built one, and ToNative
 * copies all three fields into the caller's native struct.
 */
using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Liveliness : IEquatable<Liveliness>
    {
        internal Liveliness(LivelinessBuilder data)
        {
            Kind = data.Kind;
            LeaseDuration = data.LeaseDuration;
            AssertionsPerLeaseDuration = data.AssertionsPerLeaseDuration;
        }

        internal Liveliness(ref DDS_LivelinessQosPolicy native)
        {
            // Kind is cast by numeric value from the native enum, and the lease duration goes
            // through the duration helper. ToNative reverses both steps.
            Kind = (LivelinessKind)native.kind;
            LeaseDuration = native.lease_duration.FromNative();
            AssertionsPerLeaseDuration = native.assertions_per_lease_duration;
        }

        public LivelinessKind Kind { get; }
        public Duration LeaseDuration { get; }
        public int AssertionsPerLeaseDuration { get; }

        public static Liveliness Default =>
            TopicQos.Default.Liveliness;

        public Liveliness With(Action<LivelinessBuilder> build)
        {
            var builder = new LivelinessBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_LivelinessQosPolicy native)
        {
            native.kind = (DDS_LivelinessQosPolicyKind)Kind;
            LeaseDuration.ToNative(ref native.lease_duration);
            native.assertions_per_lease_duration =
                AssertionsPerLeaseDuration;
        }

        /// <summary>
        /// Hashes the same three fields that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Kind);
            hc.Add(LeaseDuration);
            hc.Add(AssertionsPerLeaseDuration);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as Liveliness);
        }

        public bool Equals(Liveliness other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The nested checks amount to one conjunction: the result is true only when kind,
            // lease duration and assertion count all match, and false on the first difference.
            if (Kind == other.Kind)
            {
                if (LeaseDuration.Equals(other.LeaseDuration))
                {
                    if (AssertionsPerLeaseDuration
                            == other.AssertionsPerLeaseDuration)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
