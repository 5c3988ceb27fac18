/*
 * Holds a single bool and copies, compares and hashes only that flag. ToString delegates to
 * TopicProtocolQosPolicySupport.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class TopicProtocolQosPolicy : IDataTransportType ,System.ICloneable,System.IEquatable<TopicProtocolQosPolicy>
    {
        public bool vendor_specific_entity { get; set; }

        /// <summary>
        /// Leaves vendor_specific_entity at false.
        /// </summary>
        public TopicProtocolQosPolicy() {
        }

        public TopicProtocolQosPolicy(
            bool vendor_specific_entity) {
            this.vendor_specific_entity = vendor_specific_entity;
        }

        /// <summary>
        /// A null source returns early, which gives the same state as the parameterless
        /// constructor, because the only field is the bool.
        /// </summary>
        public TopicProtocolQosPolicy(TopicProtocolQosPolicy other) {
            if (other == null) {
                return;
            }
            vendor_specific_entity = other.vendor_specific_entity;
        }

        public object Clone() {
            return new TopicProtocolQosPolicy(this);
        }

        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(vendor_specific_entity);
            return __h.ToHashCode();
        }

        /// <summary>
        /// With one bool field, two instances are equal exactly when their flags match. For
        /// example, true and true give true, while true and false give false.
        /// </summary>
        public bool Equals(TopicProtocolQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            return 
                vendor_specific_entity.Equals(other.vendor_specific_entity);
        }

        /// <summary>
        /// The "as" cast turns an object of any other type into null, which compares as false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as TopicProtocolQosPolicy);
        }

        public override string ToString() {
            return TopicProtocolQosPolicySupport.Instance.ToString(this);
        }
    }
}
