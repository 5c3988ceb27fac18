/*
 * A name/value string pair used as the element type of DataTagQosPolicy's sequence; its Equals is
 * what that policy's pairwise comparison calls. Hash and equality cover both strings, compared
 * ordinally.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class Tag :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.Tag>
    {

        /// <summary>
        /// name is bounded at 255 and value at 511 characters by attribute only; both start empty.
        /// </summary>
        [Bound(255)]
        public string name{ get; set; } = string.Empty;

        [Bound(511)]
        public string value{ get; set; } = string.Empty;

        public Tag() {

        }
        public Tag(
            string name,
            string value) {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Copies both string references, which is an independent copy because strings are
        /// immutable; a null source leaves both empty.
        /// </summary>
        public Tag(Tag other) {
            if (other == null) {
                return;
            }
            name = other.name;
            value = other.value;
        }

        public object Clone() {
            return new Tag(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.name);
            hash.Add(this.value);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.Tag other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            return
                (this.name.Equals(other.name)) &&
                (this.value.Equals(other.value));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.Tag);
        }

        public override string ToString() {
            return TagSupport.Instance.ToString(this);
        }

    }

}
