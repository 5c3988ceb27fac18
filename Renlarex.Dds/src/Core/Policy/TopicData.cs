/*
 * Holds topic data as an immutable list of bytes and converts it to and from the native octet
 * sequence through NativeSeqWrapper. One public constructor takes any byte sequence and gathers it
 * into a new immutable list; the other uses an immutable list as given. With edits a builder over
 * the current bytes and wraps the result in a new instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using Renlarex.Utility.EnumerableExtensions;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class TopicData : IEquatable<TopicData>
    {
        /// <summary>
        /// The data for TopicData is a sequence of octets
        /// (arbitrary bytes up to a maximum length that is configurable).
        /// This information is available in the following built-in topic:
        /// * &lt;library-name&gt;::builtin::DCPSTopic
        /// </summary>
        public ImmutableList<byte> Value { get; }

        /// <summary>
        /// The default value of this policy.
        /// </summary>
        public static TopicData Default => TopicQos.Default.TopicData;

        /// <summary>
        /// Enumerates the source once into a fresh ImmutableList, so later changes to a mutable
        /// source do not reach this instance. An empty source gives an empty Value.
        /// </summary>
        public TopicData(IEnumerable<byte> value)
            : this(ImmutableList<byte>.Empty.AddRange(value.NotNull()))
        { }

        public TopicData(ImmutableList<byte> value)
        {
            this.Value = value.NotNull();
        }

        internal TopicData(ref native::DDS_TopicDataQosPolicy native)
        {
            this.Value = NativeSeqWrapper<DDS_OctetSeq, byte>.FromNative(ref native.value).ToImmutableList();
        }

        public TopicData With(Action<ImmutableList<byte>.Builder> build)
        {
            var builder = Value.ToBuilder();
            build(builder);
            return new TopicData(builder.ToImmutable());
        }

        internal void ToNative(ref native::DDS_TopicDataQosPolicy native)
        {
            NativeSeqWrapper<DDS_OctetSeq, byte>.ToNative(Value, ref native.value);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return Value.SequenceHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => this.Equals(other as TopicData);

        /// <inheritdoc />
        public bool Equals(TopicData other)
        {
            // Bytes are compared in order, so [1, 2] and [2, 1] are unequal even though they hold
            // the same values. The hash is derived from Value through SequenceHashCode.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Value.SequenceEqual(other.Value);
        }
    }
}
