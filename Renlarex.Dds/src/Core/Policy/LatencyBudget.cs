/*
 * Wraps a single Duration as an immutable latency-budget value and converts it to and from the
 * native duration field through the NativeInterface helper extensions. Equality and hashing depend
 * only on Duration, and With produces a modified copy through a builder.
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
    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class LatencyBudget : IEquatable<LatencyBudget>
    {
        public LatencyBudget(Duration duration)
        {
            Duration = duration;
        }

        internal LatencyBudget(LatencyBudgetBuilder data)
        {
            Duration = data.Duration;
        }

        internal LatencyBudget(ref DDS_LatencyBudgetQosPolicy native)
        {
            // FromNative turns the native duration struct into a managed Duration. ToNative below
            // writes it back into the same field of the caller's struct.
            Duration = native.duration.FromNative();
        }

        public Duration Duration { get; }

        public LatencyBudget With(Action<LatencyBudgetBuilder> build)
        {
            var builder = new LatencyBudgetBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_LatencyBudgetQosPolicy native)
        {
            Duration.ToNative(ref native.duration);
        }

        /// <summary>
        /// Taken from TopicQos.Default on each access.
        /// </summary>
        public static LatencyBudget Default =>
            TopicQos.Default.LatencyBudget;

        /// <summary>
        /// Hashes the same single field that Equals compares, so equal budgets hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Duration);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as LatencyBudget);
        }

        public bool Equals(LatencyBudget other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Duration.Equals(other.Duration);
        }
    }
}
