/*
 * Wraps a byte array as a value that is compared byte by byte, copied into a fresh 16-byte array,
 * and hashed from its first byte only.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class GUID_t : IDataTransportType ,System.ICloneable,System.IEquatable<GUID_t>
    {
        /// <summary>
        /// The constructors in this file create 16-byte arrays, but the setter and the array
        /// constructor accept an array of any length.
        /// </summary>
        public byte[] value { get; set; }

        public GUID_t() {
            this.value = new byte[16];
            for (int i = 0; i < 16; i++) {
                this.value[i] = 0;
            }
        }

        public GUID_t(
            byte[] value) {
            // Keeps the caller's array itself, so any later write to that array changes this GUID.
            this.value = value;
        }

        public GUID_t(GUID_t other) {
            if (other == null) {
                return;
            }
            // Copies exactly the first 16 bytes. A longer source array is cut to 16, and a shorter
            // one makes the loop throw IndexOutOfRangeException.
            this.value = new byte[16];
            for (int i = 0; i < 16; i++) {
                this.value[i] = other.value[i];
            }
        }

        public object Clone() {
            return new GUID_t(this);
        }

        /// <summary>
        /// Hashes only value[0]. Byte arrays that are equal under SequenceEqual share that byte, so
        /// Equals and GetHashCode agree, but every GUID with the same first byte lands in the same
        /// bucket.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(value[0]);
            return __h.ToHashCode();
        }

        public bool Equals(GUID_t other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual also requires equal lengths, so a 16-byte array and a 17-byte array
            // with the same first 16 bytes are unequal.
            return        
                value.SequenceEqual(other.value);
        }

        public override bool Equals(object obj) {
            return Equals(obj as GUID_t);
        }

        public override string ToString() {
            return GUID_tSupport.Instance.ToString(this);
        }
    }
}
