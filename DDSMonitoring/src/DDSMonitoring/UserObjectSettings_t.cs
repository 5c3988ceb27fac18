/*
 * Holds two integers, size and alignment, as a transport data type, and is the record type behind
 * each of UserObjectQosPolicy's eleven properties. Both values enter the hash and both must match
 * for equality.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class UserObjectSettings_t :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.UserObjectSettings_t>
    {

        /// <summary>
        /// Both integers start at 0 and accept any int, negative values included; nothing here
        /// relates size to alignment.
        /// </summary>
        public int size{ get; set; } = 0;

        public int alignment{ get; set; } = 0;

        public UserObjectSettings_t() {

        }
        public UserObjectSettings_t(
            int size,
            int alignment) {
            this.size = size;
            this.alignment = alignment;
        }

        /// <summary>
        /// Copies the two ints by value; a null source leaves both at 0.
        /// </summary>
        public UserObjectSettings_t(UserObjectSettings_t other) {
            if (other == null) {
                return;
            }
            size = other.size;
            alignment = other.alignment;
        }

        public object Clone() {
            return new UserObjectSettings_t(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.size);
            hash.Add(this.alignment);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.UserObjectSettings_t other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // size is checked first, and alignment only when the sizes match.
            return
                (this.size.Equals(other.size)) &&
                (this.alignment.Equals(other.alignment));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.UserObjectSettings_t);
        }

        public override string ToString() {
            return UserObjectSettings_tSupport.Instance.ToString(this);
        }

    }

}
