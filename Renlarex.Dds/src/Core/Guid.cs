/*
 * Wraps a native 16-byte GUID as an immutable value type, and hands equality, ordering, hashing
 * and text to the native struct. Conversion to an InstanceHandle goes through a native helper,
 * with Unknown mapped to Nil. FromInstanceHandle runs the conversion the other way. ToArray and
 * FromArray round-trip the raw bytes.
 */
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using System;

namespace Renlarex.Dds.Core
{
    public readonly struct Guid : IEquatable<Guid>, IComparable<Guid>
    {
        internal readonly DDS_GUID_t native;

        /// <summary>
        /// Creates an instance of GUID from a 16-byte array.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <exception cref="System.ArgumentException">
        /// guid requires 16 bytes - values
        /// </exception>
        public Guid(byte[] values)
        {

            // Only a 16-byte array is accepted; a 15- or 17-byte array throws ArgumentException
            // before any native value is built.
            if (values.NotNull().Length != 16)
            {
                throw new ArgumentException("guid requires 16 bytes", nameof(values));
            }
            native = new DDS_GUID_t(values);
        }

        internal Guid(in DDS_GUID_t nativeValue)
        {
            native = nativeValue;
        }

        /// <summary>
        /// Gets an unknown GUID.
        /// </summary>
        public static Guid Unknown { get; } = new Guid(DDS_GUID_t.GUID_UNKNOWN);

        /// <summary>
        /// Gets an auto-numbered GUID.
        /// </summary>
        public static Guid Auto { get; } = new Guid(DDS_GUID_t.GUID_AUTO);

        public int CompareTo(Guid other) => native.CompareTo(other.native);
        public bool Equals(Guid other) => native.Equals(other.native);
        public override bool Equals(object obj) => (obj is Guid guid) ? Equals(guid) : false;
        public override int GetHashCode() => native.GetHashCode();
        public override string ToString() => native.ToString();

        /// <summary>
        /// Converts this <see cref="Guid"/> to an <see cref="InstanceHandle"/>.
        /// </summary>
        /// <returns>handle value</returns>
        public InstanceHandle ToInstanceHandle()
        {
            // Unknown is mapped straight to Nil without calling the native conversion.
            if(Equals(Unknown))
            {
                return InstanceHandle.Nil;
            }
            DDS_GUID_t.DDS_GUID_to_instance_handle(in native, out DDS_InstanceHandle_t handle);
            // After the native conversion, the key hash length is set to 16 so the handle covers
            // all of the GUID's bytes.
            handle.keyHash.length = 16;
            return new InstanceHandle(ref handle);
        }

        public byte[] ToArray()
        {
            return native.ToArray();
        }


        public static Guid FromArray(byte[] bytes)
        {
            return new Guid(bytes);
        }

        /// <summary>
        /// Unlike ToInstanceHandle, there is no special case for Nil here: every handle is copied
        /// to native form and converted by the native helper.
        /// </summary>
        public static Guid FromInstanceHandle(in InstanceHandle instanceHandle)
        {
            instanceHandle.ToNative(out DDS_InstanceHandle_t native);
            DDS_GUID_t.DDS_GUID_from_instance_handle(out DDS_GUID_t guid, in native);
            return new Guid(in guid);
        }

        internal void ToNative(out DDS_GUID_t target)
        {
            target = native;
        }
    }
}
