// Missing piece of the vendored DDS library: the native 16-byte key, GUID, builtin-topic key and
// instance-handle structures, laid out as the native library expects them.
namespace Renlarex.Dds.NativeInterface.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sixteen bytes stored inline, as the key hash, GUID and locator address of the native layer.
    /// </summary>
    [InlineArray(Length)]
    internal struct KeyHashArray
    {
        internal const int Length = 16;

        private byte element0;

        /// <summary>
        /// Copies up to 16 bytes; missing bytes stay zero.
        /// </summary>
        internal KeyHashArray(IEnumerable<byte> bytes)
        {
            int i = 0;
            if (bytes != null)
            {
                foreach (byte b in bytes)
                {
                    if (i == Length)
                    {
                        break;
                    }
                    this[i++] = b;
                }
            }
        }

        internal byte[] ToArray()
        {
            var result = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                result[i] = this[i];
            }
            return result;
        }

        internal bool SequenceEqual(in KeyHashArray other)
        {
            for (int i = 0; i < Length; i++)
            {
                if (this[i] != other[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal int CompareTo(in KeyHashArray other)
        {
            for (int i = 0; i < Length; i++)
            {
                int c = this[i].CompareTo(other[i]);
                if (c != 0)
                {
                    return c;
                }
            }
            return 0;
        }

        internal int ComputeHashCode()
        {
            var hash = default(HashCode);
            for (int i = 0; i < Length; i++)
            {
                hash.Add(this[i]);
            }
            return hash.ToHashCode();
        }

        public override string ToString()
        {
            return string.Concat(ToArray().Select(b => b.ToString("x2")));
        }
    }

    /// <summary>Key hash of an instance: the 16 bytes and how many of them are used.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MIGRtpsKeyHash
    {
        internal KeyHashArray value;

        internal uint length;
    }

    /// <summary>Native instance handle: a key hash and a validity flag.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_InstanceHandle_t : IEquatable<DDS_InstanceHandle_t>, IComparable<DDS_InstanceHandle_t>
    {
        internal MIGRtpsKeyHash keyHash;

        internal int isValid;

        /// <summary>The nil handle: no key bytes, not valid.</summary>
        internal static DDS_InstanceHandle_t Nil => default;

        public bool Equals(DDS_InstanceHandle_t other)
        {
            // Two invalid handles are equal whatever bytes they hold.
            if (isValid == 0 || other.isValid == 0)
            {
                return isValid == other.isValid;
            }
            return keyHash.length == other.keyHash.length && keyHash.value.SequenceEqual(other.keyHash.value);
        }

        public int CompareTo(DDS_InstanceHandle_t other)
        {
            int c = isValid.CompareTo(other.isValid);
            return c != 0 ? c : keyHash.value.CompareTo(other.keyHash.value);
        }

        public override bool Equals(object obj) => obj is DDS_InstanceHandle_t other && Equals(other);

        public override int GetHashCode() => isValid == 0 ? 0 : keyHash.value.ComputeHashCode();

        public override string ToString() => keyHash.value.ToString();
    }

    /// <summary>Native 16-byte GUID of an entity.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_GUID_t : IEquatable<DDS_GUID_t>, IComparable<DDS_GUID_t>
    {
        internal KeyHashArray value;

        internal DDS_GUID_t(byte[] bytes)
        {
            value = new KeyHashArray(bytes);
        }

        /// <summary>All sixteen bytes zero.</summary>
        internal static DDS_GUID_t GUID_UNKNOWN => default;

        /// <summary>Lets the middleware choose the GUID: the last byte is 1, all others zero.</summary>
        internal static DDS_GUID_t GUID_AUTO
        {
            get
            {
                var guid = default(DDS_GUID_t);
                guid.value[KeyHashArray.Length - 1] = 1;
                return guid;
            }
        }

        internal byte[] ToArray() => value.ToArray();

        public bool Equals(DDS_GUID_t other) => value.SequenceEqual(other.value);

        public int CompareTo(DDS_GUID_t other) => value.CompareTo(other.value);

        public override bool Equals(object obj) => obj is DDS_GUID_t other && Equals(other);

        public override int GetHashCode() => value.ComputeHashCode();

        public override string ToString() => value.ToString();

        [DllImport("nddsc", EntryPoint = "DDS_GUID_to_instance_handle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void DDS_GUID_to_instance_handle(in DDS_GUID_t self, out DDS_InstanceHandle_t handle);

        [DllImport("nddsc", EntryPoint = "DDS_GUID_from_instance_handle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void DDS_GUID_from_instance_handle(out DDS_GUID_t self, in DDS_InstanceHandle_t handle);
    }

    /// <summary>Native key of a builtin-topic sample: the 16 bytes of the entity GUID.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DDS_BuiltinTopicKey_t : IEquatable<DDS_BuiltinTopicKey_t>
    {
        internal KeyHashArray value;

        internal DDS_BuiltinTopicKey_t(byte[] bytes)
        {
            value = new KeyHashArray(bytes);
        }

        internal void FromGuid(in DDS_GUID_t guid)
        {
            value = guid.value;
        }

        public bool Equals(DDS_BuiltinTopicKey_t other) => value.SequenceEqual(other.value);

        public override bool Equals(object obj) => obj is DDS_BuiltinTopicKey_t other && Equals(other);

        public override int GetHashCode() => value.ComputeHashCode();

        public override string ToString() => value.ToString();
    }
}
