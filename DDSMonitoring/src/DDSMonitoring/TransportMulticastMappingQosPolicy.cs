/*
 * Holds a sequence of TransportMulticastMapping_t entries, declared bounded at four, as a
 * transport data type. Equality walks both sequences in order through each entry's Equals, and the
 * hash uses only the entry count. Copying builds new entries, each of which in turn copies its
 * mapping function.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Linq;

namespace DDSMonitoring
{
    public class TransportMulticastMappingQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.TransportMulticastMappingQosPolicy>
    {

        /// <summary>
        /// The bound of 4 comes only from the attribute; value has no setter, so only the
        /// constructors assign it.
        /// </summary>
        [Bound(4)]
        public ISequence<DDSMonitoring.TransportMulticastMapping_t> value{ get; }

        public TransportMulticastMappingQosPolicy() {
            this.value = new Sequence<DDSMonitoring.TransportMulticastMapping_t>();
        }
        /// <summary>
        /// Stores the given sequence by reference, shared with the caller.
        /// </summary>
        public TransportMulticastMappingQosPolicy(
            ISequence<DDSMonitoring.TransportMulticastMapping_t> value) {
            this.value = value;
        }

        public TransportMulticastMappingQosPolicy(TransportMulticastMappingQosPolicy other) {
            if (other == null) {
                return;
            }
            value = new Sequence<TransportMulticastMapping_t>(other.value.Select(element => new TransportMulticastMapping_t(element)));
        }

        public object Clone() {
            return new TransportMulticastMappingQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            // Two policies each holding one mapping, but different ones, both hash from count 1
            // yet compare unequal.
            hash.Add(this.value.Count);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.TransportMulticastMappingQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // Order matters: entries [A, B] and [B, A] make the policies unequal.
            return
                ((this.value.SequenceEqual(other.value)));
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.TransportMulticastMappingQosPolicy);
        }

        public override string ToString() {
            return TransportMulticastMappingQosPolicySupport.Instance.ToString(this);
        }

    }

}
