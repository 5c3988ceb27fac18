/*
 * Holds an immutable list of bytes as a policy value, converts it to and from a native octet
 * sequence through NativeSeqWrapper, and compares instances by content. Instances are never
 * mutated: With copies the list into a builder, lets the caller edit it and wraps the result in a
 * new instance. ToNative writes the bytes into a native struct that the caller passes by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using Renlarex.Utility.EnumerableExtensions;

namespace Renlarex.Dds.Core.Policy
{
    [Omg.Dds.Core.Policy.Changeable(Omg.Dds.Core.Policy.ChangeableWhen.AnyTime)]
    public sealed class GroupData : IEquatable<GroupData>
    {
        public GroupData(IEnumerable<byte> value)
            : this(ImmutableList<byte>.Empty.AddRange(value.NotNull()))
        {
        }

        public GroupData(ImmutableList<byte> value)
        {
            Value = value.NotNull();
        }

        internal GroupData(ref DDS_GroupDataQosPolicy native)
        {
            Value = NativeSeqWrapper<DDS_OctetSeq, byte>.FromNative(
                ref native.value).ToImmutableList();
        }

        public ImmutableList<byte> Value { get; }

        /// <summary>
        /// The caller's delegate edits a builder seeded from Value. Value itself is untouched, so
        /// the old instance stays valid alongside the new one.
        /// </summary>
        public GroupData With(Action<ImmutableList<byte>.Builder> build)
        {
            var builder = Value.ToBuilder();
            build(builder);
            return new GroupData(builder.ToImmutable());
        }

        internal void ToNative(
            ref DDS_GroupDataQosPolicy native)
        {
            NativeSeqWrapper<DDS_OctetSeq, byte>.ToNative(
                Value,
                ref native.value);
        }

        /// <summary>
        /// Built once when the type is first initialized, unlike the policies below that read their
        /// Default from a QoS object on each access.
        /// </summary>
        public static GroupData Default { get; }
            = new GroupData(ImmutableList<byte>.Empty);

        public override int GetHashCode()
        {
            return Value.SequenceHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as GroupData);
        }

        public bool Equals(GroupData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares byte by byte in order, so distinct list instances with the same bytes are
            // equal.
            return Value.SequenceEqual(other.Value);
        }
    }
}
