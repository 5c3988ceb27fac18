/*
 * Holds a list of Tag name/value pairs as a transport data type, with value equality, cloning and
 * text formatting. Equality compares the tags pairwise and in order through Tag.Equals, while the
 * hash uses only the tag count, so equal policies always hash alike. Copying and cloning build a
 * new Tag for every element.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Linq;

namespace DDSMonitoring
{
    public class DataTagQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.DataTagQosPolicy>
    {

        /// <summary>
        /// Declared with a bound of 64 elements through the attribute; no constructor here checks
        /// the length.
        /// </summary>
        [Bound(64)]
        public ISequence<DDSMonitoring.Tag> tags { get; }

        public DataTagQosPolicy() {
            this.tags = new Sequence<DDSMonitoring.Tag>();
        }
        /// <summary>
        /// Keeps the caller's sequence itself, so later changes through either reference show in
        /// both.
        /// </summary>
        public DataTagQosPolicy(
            ISequence<DDSMonitoring.Tag> tags) {
            this.tags = tags;
        }

        public DataTagQosPolicy(DataTagQosPolicy other) {
            if (other == null) {
                return;
            }
            // Each element goes through the Tag copy constructor, so the copy shares no Tag object
            // with other.
            tags = new Sequence<Tag>(other.tags.Select(element => new Tag(element)));
        }

        public object Clone() {
            return new DataTagQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            // Only the count enters the hash: two policies holding different three-tag lists get
            // the same hash yet compare unequal.
            hash.Add(this.tags.Count);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.DataTagQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            return
                ((this.tags.SequenceEqual(other.tags)));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.DataTagQosPolicy);
        }

        public override string ToString() {
            return DataTagQosPolicySupport.Instance.ToString(this);
        }

    }

}
