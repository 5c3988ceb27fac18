/*
 * Holds a multicast transport policy as an ordered list of TransportMulticastSettings plus a kind
 * value. Converting from native maps each element of the native sequence through
 * TransportMulticastSettings.FromNativeDelegate. ToNative maps each managed element back through
 * ToNativeDelegate, so per-element conversion lives in that class.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class TransportMulticast : IEquatable<TransportMulticast>
    {
        public ImmutableList<TransportMulticastSettings> Value { get; }

        public TransportMulticastKind Kind { get; }

        public static TransportMulticast Default => DataReaderQos.Default.Multicast;

        internal TransportMulticast(TransportMulticastBuilder data)
        {
            this.Value = data.Value.ToImmutable();
            this.Kind = data.Kind;
        }

        internal TransportMulticast(ref native::DDS_TransportMulticastQosPolicy native)
        {
            this.Value = native.value.FromNative(TransportMulticastSettings.FromNativeDelegate).ToImmutableList();
            this.Kind = (TransportMulticastKind) native.kind;
        }

        public TransportMulticast With(Action<TransportMulticastBuilder> build)
        {
            var builder = new TransportMulticastBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref native::DDS_TransportMulticastQosPolicy native)
        {
            // native.value is passed as out, so the helper must assign the whole sequence rather
            // than update what the caller already had there.
            Value.ToNative(out native.value, TransportMulticastSettings.ToNativeDelegate);
            native.kind = (DDS_TransportMulticastQosPolicyKind) Kind;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Only the list length feeds the hash, not the elements. Lists that Equals treats as
            // equal always have equal length, so hashes stay consistent; different settings of the
            // same length simply share a hash.
            var hashCode = new System.HashCode();
            hashCode.Add(Value.Count);
            hashCode.Add(Kind);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as TransportMulticast);

        /// <inheritdoc />
        public bool Equals(TransportMulticast other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return (Value.SequenceEqual(other.Value))
                && (Kind == other.Kind);
        }
    }
}
