/*
 * Pairs two strings as a transport data type, with copy, clone, hashing and equality over both.
 * Equality uses ordinal, case-sensitive string comparison, taking the strings in the same order
 * the hash adds them.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class EntityNameQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.EntityNameQosPolicy>
    {

        /// <summary>
        /// Both strings carry a 255-character bound attribute that the setters do not check; each
        /// starts as an empty string, not null.
        /// </summary>
        [Bound(255)]
        public string name{ get; set; } = string.Empty;

        [Bound(255)]
        public string role_name{ get; set; } = string.Empty;

        public EntityNameQosPolicy() {

        }
        public EntityNameQosPolicy(
            string name,
            string role_name) {
            this.name = name;
            this.role_name = role_name;
        }

        /// <summary>
        /// Strings are immutable, so sharing the references still gives an independent copy. A null
        /// source leaves both strings empty.
        /// </summary>
        public EntityNameQosPolicy(EntityNameQosPolicy other) {
            if (other == null) {
                return;
            }
            name = other.name;
            role_name = other.role_name;
        }

        public object Clone() {
            return new EntityNameQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.name);
            hash.Add(this.role_name);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.EntityNameQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // Ordinal comparison: a name of "Alpha" and one of "alpha" make the policies unequal.
            return
                (this.name.Equals(other.name)) &&
                (this.role_name.Equals(other.role_name));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.EntityNameQosPolicy);
        }

        public override string ToString() {
            return EntityNameQosPolicySupport.Instance.ToString(this);
        }

    }

}
