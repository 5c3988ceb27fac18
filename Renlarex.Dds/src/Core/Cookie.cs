using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Generated = Renlarex.Dds.NativeInterface.Generated;
using Helpers = Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Buffer of octets, passed from a <see cref="DataReader{TData}"/> to
    /// <see cref="MultiChannelDataWriter{TData}"/>.
    /// </summary>
    public sealed class Cookie : IEquatable<Cookie>
    {
        /// <summary>
        /// An empty <see cref="Cookie"/>. <see cref="Value"/> is empty by default.
        /// </summary>
        public static Cookie Empty { get; } = new Cookie(ImmutableList<byte>.Empty);

        /// <summary>
        /// The buffer.
        /// </summary>
        public ImmutableList<byte> Value { get; }

        /// <summary>
        /// Create a <see cref="Cookie"/> with the given buffer.
        /// </summary>
        ///
        /// <remarks>
        /// This create a copy of the buffer.
        /// </remarks>
        ///
        /// <param name="value">The buffer used to initialize the cookie.</param>
        public
        Cookie(IEnumerable<byte> value)
            : this(ImmutableList<byte>.Empty.AddRange(value.NotNull()))
        {
        }

        /// <summary>
        /// Create a <see cref="Cookie"/> with the given buffer.
        /// </summary>
        ///
        /// <param name="value">The buffer used to initialize the cookie.</param>
        public
        Cookie(ImmutableList<byte> value)
        {
            this.Value = value.NotNull();
        }

        internal
        Cookie(ref Generated::DDS_Cookie_t native)
        {
            this.Value = Helpers::NativeSeqWrapper<Generated::DDS_OctetSeq, byte>.FromNative(ref native.value).ToImmutableList();
        }

        /// <summary>
        /// Create a copy of the <see cref="Cookie"/> with the modifications from
        /// the action.
        /// </summary>
        public
        Cookie With(Action<ImmutableList<byte>.Builder> build)
        {
            // ToBuilder leaves Value untouched. The action only shapes the new cookie, and this
            // one stays as it was.
            ImmutableList<byte>.Builder builder = this.Value.ToBuilder();
            build(builder);
            return new Cookie(builder.ToImmutable());
        }

        internal
        void ToNative(out Generated::DDS_Cookie_t native)
        {
            // A fresh struct is created, so nothing from an earlier value carries over before the
            // octets are written.
            native = new Generated::DDS_Cookie_t();
            Helpers::NativeSeqWrapper<Generated::DDS_OctetSeq, byte>.ToNative(this.Value, ref native.value);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            // Every octet is added in order, matching the SequenceEqual in Equals. Hashing takes
            // time linear in the buffer length, and all empty cookies share one hash.
            foreach (byte octet in this.Value)
            {
                hash.Add(octet);
            }
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Cookie);
        }

        public bool Equals(Cookie other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares contents, not list identity: two cookies built from separate buffers that
            // hold the same octets are equal.
            return System.Linq.Enumerable.SequenceEqual(this.Value, other.Value);
        }
    }
}
