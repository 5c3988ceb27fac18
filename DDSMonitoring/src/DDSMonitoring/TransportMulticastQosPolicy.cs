/*
 * Holds a sequence of multicast settings plus a kind, as a value object that can be copied,
 * compared and hashed by content. The sequence has no setter and is fixed at construction: a new
 * empty sequence, the caller's own sequence, or element-by-element copies in the copy constructor.
 * Equality compares elements in order, while the hash uses only the element count and the kind.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Omg.Types.Support;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class TransportMulticastQosPolicy : IDataTransportType ,ICloneable ,IEquatable<TransportMulticastQosPolicy>
    {

        /// <summary>
        /// The bound of 4 is declared as metadata only, and nothing in this class limits how many
        /// elements value holds.
        /// </summary>
        [BoundAttribute(4)]
        public ISequence<TransportMulticastSettings_t> value { get ; }
        public TransportMulticastQosPolicyKind kind{ get ; set ; }


        public TransportMulticastQosPolicy() {
this.value = new Sequence<TransportMulticastSettings_t>();
this.kind = TransportMulticastQosPolicyKind.AUTOMATIC_TRANSPORT_MULTICAST_QOS;
        }


        public TransportMulticastQosPolicy(
            ISequence<TransportMulticastSettings_t> value, 
            TransportMulticastQosPolicyKind kind)
        {
            this.value = value;
            this.kind = kind;
        }

        public TransportMulticastQosPolicy(TransportMulticastQosPolicy other)
        {
            // A null source returns early and leaves value null, since the property has no setter
            // to fill it later.
            if (other == null) {
                return;
            }
            
            {
            
            // Each element is rebuilt through its copy constructor, so the copy's sequence holds
            // new element objects.
            value = new Renlarex.Types.Sequence<DDSMonitoring.TransportMulticastSettings_t>( other.value.Select((element) => new TransportMulticastSettings_t(element)));
            
            }
            this.kind = other.kind;
        }

        public object Clone() {
            return new TransportMulticastQosPolicy(this);
        }

        override public int GetHashCode() {
            var _hash = new System.HashCode();
            // Only the element count enters the hash, which stays consistent with Equals. For
            // example, two policies with two different elements each and the same kind hash alike
            // but compare unequal.
            _hash.Add(((System.Collections.Generic.ICollection<TransportMulticastSettings_t>)value).Count);
            _hash.Add(kind);
            return _hash.ToHashCode();        
        }
        public bool Equals(TransportMulticastQosPolicy other) {
            if (other == null) {
                return false;
            }

            if ((object)this == (object)other) {
                return true;
            }

            
            // SequenceEqual needs the same length and equal items in the same order, so reordering
            // the elements makes two policies unequal.
            if (!this.value.SequenceEqual(other.value)) { return false;}
            if (!this.kind.Equals(other.kind)) { return false;}
            
            return true;
        }

        public override bool Equals(Object obj) {
            return Equals(obj as TransportMulticastQosPolicy);
        }

        public override string ToString() {
            return TransportMulticastQosPolicySupport.Instance.ToString(this);
        }
    }
}                    
