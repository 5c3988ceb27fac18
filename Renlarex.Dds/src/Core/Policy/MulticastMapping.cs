/*
 * Wraps one native multicast mapping entry as an immutable managed value: an address string, a
 * topic expression and a mapping function. Instances come from three sources: the native default,
 * a MulticastMappingBuilder through With, or a native struct passed by reference. ToNative writes
 * the three fields back into a struct the caller supplies. Equality and hashing use the same three
 * fields, so instances can be compared inside lists such as TransportMulticastMapping.Value or
 * used as keys.
 */
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class MulticastMapping : IEquatable<MulticastMapping>
    {
        public static MulticastMapping Default { get; } = CreateDefault();

        public string Addresses { get; }

        public string TopicExpression { get; }

        public MulticastMappingFunction MappingFunction { get; }

        /// <summary>
        /// Builds Default by having the native library initialize a struct, converting that struct,
        /// and releasing it in the finally block. This way finalize runs even if the conversion
        /// throws, and the managed instance is constructed before finalize is called.
        /// </summary>
        private static MulticastMapping CreateDefault()
        {
            native::DDS_TransportMulticastMapping_t native_default;
            native::DDS_TransportMulticastMapping_t.initialize(out native_default);
            try
            {
                return new MulticastMapping(ref native_default);
            }
            finally
            {
                native::DDS_TransportMulticastMapping_t.finalize(ref native_default);
            }
        }

        internal MulticastMapping(MulticastMappingBuilder data)
        {
            this.Addresses = data.Addresses;
            this.TopicExpression = data.TopicExpression;
            this.MappingFunction = data.MappingFunction;
        }

        internal MulticastMapping(ref native::DDS_TransportMulticastMapping_t native)
        {
            this.Addresses = native.addresses.FromNative();
            this.TopicExpression = native.topic_expression.FromNative();
            this.MappingFunction = new MulticastMappingFunction(ref native.mapping_function);
        }

        /// <summary>
        /// Seeds a builder from this instance's values, lets the callback change them, and returns
        /// the built result. This instance keeps its values, since all its properties are get-only.
        /// </summary>
        public MulticastMapping With(Action<MulticastMappingBuilder> build)
        {
            var builder = new MulticastMappingBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref native::DDS_TransportMulticastMapping_t native)
        {
            Addresses.ToNative(ref native.addresses);
            TopicExpression.ToNative(ref native.topic_expression);
            MappingFunction.ToNative(ref native.mapping_function);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Addresses);
            hashCode.Add(TopicExpression);
            hashCode.Add(MappingFunction);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => this.Equals(other as MulticastMapping);

        /// <inheritdoc />
        public bool Equals(MulticastMapping other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return (Addresses == other.Addresses)
                && (TopicExpression == other.TopicExpression)
                && (MappingFunction.Equals(other.MappingFunction));
        }
    }
}
