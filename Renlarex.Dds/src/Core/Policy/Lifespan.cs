/*
 * Wraps one Duration as an immutable lifespan value with the same shape as the latency budget. It
 * has builder, native and direct constructors, With returns a modified copy, and equality and
 * hashing use Duration alone.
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
    public sealed class Lifespan : IEquatable<Lifespan>
    {
        public Lifespan(Duration duration)
        {
            Duration = duration;
        }

        internal Lifespan(LifespanBuilder data)
        {
            Duration = data.Duration;
        }

        internal Lifespan(ref DDS_LifespanQosPolicy native)
        {
            // Converted from the native duration field at construction. ToNative writes it back
            // into the same field.
            Duration = native.duration.FromNative();
        }

        public Duration Duration { get; }

        public Lifespan With(Action<LifespanBuilder> build)
        {
            var builder = new LifespanBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_LifespanQosPolicy native)
        {
            Duration.ToNative(ref native.duration);
        }

        /// <summary>
        /// Looked up on TopicQos.Default every time it is read, not stored in this class.
        /// </summary>
        public static Lifespan Default =>
            TopicQos.Default.Lifespan;

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Duration);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as Lifespan);
        }

        public bool Equals(Lifespan other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two lifespans are equal exactly when their Duration values are equal under
            // Duration.Equals.
            return Duration.Equals(other.Duration);
        }
    }
}
