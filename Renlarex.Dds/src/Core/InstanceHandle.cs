/*
 * Wraps a native instance handle, which holds a validity flag and a key hash, as an immutable
 * value type. Nil is the sentinel value. IsNil tests only the validity flag, while ToString
 * compares against Nil using full equality. FromArray builds a valid handle with a 16-byte key
 * hash, and ToArray returns the key hash value bytes. FromNativeDelegate exposes FromNative to
 * generic native-conversion helpers.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;
using System.Collections.Immutable;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Holds the instance handle that represents DDS entities.
    /// </summary>
    public readonly struct InstanceHandle : IEquatable<InstanceHandle>, IComparable<InstanceHandle>
    {
        private readonly DDS_InstanceHandle_t native;

        internal InstanceHandle(ref DDS_InstanceHandle_t nativeValue)
        {
            native = nativeValue;
        }

        internal InstanceHandle(DDS_InstanceHandle_t nativeValue)
        {
            native = nativeValue;
        }

        /// <summary>
        /// Gets a nil instance handle.
        /// </summary>
        /// <value>
        /// The instance handle that refers to nothing.
        /// </value>
        public static InstanceHandle Nil { get;  } = new InstanceHandle(DDS_InstanceHandle_t.Nil);

        /// <summary>
        /// Cached delegate that lets generic sequence code convert native handles without
        /// allocating a delegate on each call.
        /// </summary>
        internal static readonly FromNativeDelegate<InstanceHandle, DDS_InstanceHandle_t> FromNativeDelegate = FromNative;

        /// <summary>
        /// Determines if the <see cref="InstanceHandle"/> is <see cref="Nil"/>.
        /// </summary>
        /// <returns>value indicating if nil</returns>
        public bool IsNil() => native.isValid==0;

        public bool Equals(InstanceHandle other) => native.Equals(other.native);

        public int CompareTo(InstanceHandle other) => native.CompareTo(other.native);

        public override bool Equals(object obj) => (obj is InstanceHandle other) ? Equals(other) : false;

        public override int GetHashCode() => native.GetHashCode();

        public override string ToString()
        {
            // Only a handle equal to Nil in every field prints as "Nil"; any other handle uses the
            // native text.
            if (Equals(Nil))
            {
                return "Nil";
            }
            return native.ToString();
        }

        public byte[] ToArray()
        {
            // Copies the key hash value; neither the length field nor the validity flag is read
            // here.
            KeyHashArray value = native.keyHash.value;
            return value.ToArray();
        }

        public static InstanceHandle FromArray(byte[] bytes)
        {
            // Exactly 16 bytes are required, the same size that Guid accepts.
            if(bytes.NotNull().Length!=16)
            {
                throw new ArgumentException("InstanceHandle requires exactly 16 bytes", nameof(bytes));
            }
            var native = new DDS_InstanceHandle_t();
            // The handle is marked valid, so IsNil returns false for a handle built from any
            // 16-byte input.
            native.isValid = 1;
            native.keyHash.length = 16;
            native.keyHash.value = new KeyHashArray(bytes);
            return new InstanceHandle(ref native);
        }

        internal void ToNative(out DDS_InstanceHandle_t target)
        {
            target = native;
        }

        internal static InstanceHandle FromNative(ref DDS_InstanceHandle_t native)
        {
            return new InstanceHandle(ref native);
        }
    }
}
