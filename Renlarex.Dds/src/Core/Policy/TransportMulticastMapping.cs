/*
 * Holds an ordered, possibly empty, list of MulticastMapping entries for the native multicast
 * mapping policy. Native conversion in both directions goes through MulticastMappingHelper. With
 * edits an ImmutableList builder over the current entries and wraps the result in a new instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class TransportMulticastMapping : IEquatable<TransportMulticastMapping>
    {
        public ImmutableList<MulticastMapping> Value { get; }

        /// <summary>
        /// Created once at type initialization with an empty list, not read from any native
        /// default.
        /// </summary>
        public static TransportMulticastMapping Default { get; } =
            new TransportMulticastMapping(ImmutableList<MulticastMapping>.Empty);

        public TransportMulticastMapping(IEnumerable<MulticastMapping> value)
            : this(ImmutableList<MulticastMapping>.Empty.AddRange(value.NotNull()))
        { }

        public TransportMulticastMapping(ImmutableList<MulticastMapping> value)
        {
            this.Value = value.NotNull();
        }

        /// <summary>
        /// The converted native list is handed to a public constructor, so it passes through the
        /// same NotNull call as a caller-supplied list.
        /// </summary>
        internal TransportMulticastMapping(ref native::DDS_TransportMulticastMappingQosPolicy native)
        : this(MulticastMappingHelper.FromNative(ref native.value))
        { }

        public TransportMulticastMapping With(Action<ImmutableList<MulticastMapping>.Builder> build)
        {
            var builder = Value.ToBuilder();
            build(builder);
            return new TransportMulticastMapping(builder.ToImmutable());
        }

        internal void ToNative(ref native::DDS_TransportMulticastMappingQosPolicy native)
        {
            MulticastMappingHelper.ToNative(Value, ref native.value);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes only the entry count. Equals compares entries pairwise, in order, with
            // MulticastMapping.Equals, so two mappings holding the same entries in a different
            // order are unequal.
            var hashCode = new System.HashCode();
            hashCode.Add(Value.Count);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as TransportMulticastMapping);

        /// <inheritdoc />
        public bool Equals(TransportMulticastMapping other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Value.SequenceEqual(other.Value);
        }
    }
}
