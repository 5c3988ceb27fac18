using System;

using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// A globally unique Guid for a DCPS entity.
    /// </summary>
    public readonly struct BuiltinTopicKey : IEquatable<BuiltinTopicKey>
    {
        private readonly DDS_BuiltinTopicKey_t native;

        internal BuiltinTopicKey(ref DDS_BuiltinTopicKey_t nativeValue)
        {
            native = nativeValue;
        }

        internal BuiltinTopicKey(DDS_BuiltinTopicKey_t nativeValue)
        {
            native = nativeValue;
        }

        internal BuiltinTopicKey(ref DDS_GUID_t guid)
        {
            // C# requires a struct's fields to be assigned before its constructor uses them, so
            // the key starts zeroed and FromGuid then fills it in place.
            native = default;
            native.FromGuid(guid);
        }

        public static BuiltinTopicKey FromGuid(in Core.Guid guid)
        {
            // The managed Guid is first converted to its native form, because the key is only
            // built from a native GUID.
            guid.ToNative(out DDS_GUID_t native);
            return new BuiltinTopicKey(ref native);
        }

        public bool Equals(BuiltinTopicKey other) => native.Equals(other.native);

        public override bool Equals(object obj)
        {
            return obj is BuiltinTopicKey key && Equals(key);
        }

        public override int GetHashCode()
        {
            return native.GetHashCode();
        }

        public override string ToString()
        {
            return $"{native.ToString()}";
        }

        /// <summary>
        /// export the key into an array.
        /// All the information is exported.
        /// </summary>
        /// <returns> return a copy of the underlying data array of the object.</returns>
        public byte[] ToArray() => native.value.ToArray();

        /// <summary>
        /// Convert a key into an BuiltintTopickKey object using the buffer
        /// assigned to it.
        /// </summary>
        /// <param name="bytes">the underlying data array</param>
        /// <returns></returns>
        public static BuiltinTopicKey FromArray(byte[] bytes)
        {
            // Only an array of exactly 16 bytes is accepted; 15 or 17 bytes throw
            // ArgumentException before any native key is built.
            if (bytes.NotNull().Length != 16)
            {
                throw new ArgumentException("BuiltinTopicKey requires exactly 16 bytes", nameof(bytes));
            }
            var value = new DDS_BuiltinTopicKey_t(bytes);
            return new BuiltinTopicKey(ref value);
        }

        internal void ToNative(out DDS_BuiltinTopicKey_t target)
        {
            target = this.native;
        }

        internal static BuiltinTopicKey FromNative(ref DDS_BuiltinTopicKey_t native)
        {
            return new BuiltinTopicKey(ref native);
        }
    }
}
