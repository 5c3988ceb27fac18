using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// This class has no description yet. Please refer to the description
    /// of an equivalent class or structure in another language.
    /// </summary>
    public sealed class AckResponseData : IEquatable<AckResponseData>
    {
        /// <summary>
        /// An empty AckResponseData object.
        /// </summary>
        public static AckResponseData Empty { get; } = new AckResponseData(ImmutableList<byte>.Empty);

        /// <summary>
        /// The member that is of interest.
        /// </summary>
        public ImmutableList<byte> Value { get; }

        /// <summary>
        /// Creates a new instance with the given Value.
        /// </summary>
        public AckResponseData(System.Collections.Generic.IEnumerable<byte> value)
            : this(ImmutableList<byte>.Empty.AddRange(value.NotNull()))
        {}

        /// <summary>
        /// Creates a new instance with the given Value.
        /// </summary>
        public AckResponseData(ImmutableList<byte> value)
        {
            Value = value.NotNull();
        }

        internal AckResponseData(ref DDS_AckResponseData_t native)
        {
            // ToImmutableList reads the whole native sequence now, so the instance does not keep
            // referring to the native struct afterwards.
            Value = NativeSeqWrapper<DDS_OctetSeq, byte>.FromNative(ref native.value).ToImmutableList();
        }

        /// <summary>
        /// Copies an existing instance, modifying some of its values and
        /// leaving the rest unchanged.
        /// </summary>
        /// 
        /// <param name="build">
        /// A callback that modifies any of the fields from inside the callback.
        /// </param>
        /// 
        /// <returns>
        /// A copy of the original instance. The copy has the same values as the
        /// original instance, except for any field modified by the callback.
        /// </returns>
        public AckResponseData With(Action<ImmutableList<byte>.Builder> build)
        {
            // The builder starts with the current bytes and the callback edits only that copy, so
            // this instance and any other holder of Value are left unchanged.
            var builder = Value.ToBuilder();
            // If the callback throws, no new instance is created.
            build(builder);
            return new AckResponseData(builder.ToImmutable());
        }

        internal void ToNative(ref DDS_AckResponseData_t native)
        {
            NativeSeqWrapper<DDS_OctetSeq, byte>.ToNative(Value, ref native.value);
        }

        /// <summary>
        /// Returns a hash code for the instance, to use when storing the instance
        /// in a hashtable or dictionary.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            foreach (var b in Value) {
                hash.Add(b);
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether 'other' refers to the same value as the current instance.
        /// </summary>
        public override bool Equals(object other)
        {
            // A null or a non-AckResponseData argument becomes null here, and the typed overload
            // returns false for it.
            return this.Equals(other as AckResponseData);
        }

        /// <summary>
        /// Returns whether 'other' refers to the same value as the current instance.
        /// </summary>
        public bool Equals(AckResponseData other)
        {
            if (other == null) {
                return false;
            }
            // Same instance, so the byte-by-byte comparison is skipped.
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Bytes are compared in order, so instances built separately with the same payload are
            // equal, and any instance with no bytes equals Empty.
            return 
                this.Value.SequenceEqual(other.Value);
        }

    }
}
