// Missing piece of the vendored DDS library: the Deadline QoS policy, an immutable value
// read from and written to the native DDS_DeadlineQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Maximum period within which a new sample is expected for each instance.
    /// </summary>
    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class Deadline : IEquatable<Deadline>
    {
        internal Deadline(DeadlineBuilder data)
        {
            Period = data.Period;
        }

        internal Deadline(ref DDS_DeadlineQosPolicy native)
        {
            Period = native.period.FromNative();
        }

        public Duration Period { get; }

        /// <summary>Evaluated on each access, taken from Topics.TopicQos.Default.Deadline.</summary>
        public static Deadline Default => Topics.TopicQos.Default.Deadline;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public Deadline With(Action<DeadlineBuilder> build)
        {
            var builder = new DeadlineBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DeadlineQosPolicy native)
        {
            Period.ToNative(ref native.period);
        }

        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(Period);
            return hash.ToHashCode();
        }

        public override bool Equals(object other) => Equals(other as Deadline);

        public bool Equals(Deadline other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Period.Equals(other.Period);
        }
    }
}
