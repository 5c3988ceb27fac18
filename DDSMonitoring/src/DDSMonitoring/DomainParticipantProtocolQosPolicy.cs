/*
 * Wraps one boolean flag as a transport data type, with copy, clone, hashing and equality all
 * built on that flag alone. Two instances are equal exactly when their flags match, and ToString
 * hands formatting to the matching Support singleton.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class DomainParticipantProtocolQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.DomainParticipantProtocolQosPolicy>
    {

        /// <summary>
        /// Stays false under every constructor that does not set it, including the copy constructor
        /// when it is given null.
        /// </summary>
        public bool vendor_specific_entity{ get; set; } = false;

        public DomainParticipantProtocolQosPolicy() {

        }
        public DomainParticipantProtocolQosPolicy(
            bool vendor_specific_entity) {
            this.vendor_specific_entity = vendor_specific_entity;
        }

        /// <summary>
        /// A null source yields an instance with the flag at false rather than an exception.
        /// </summary>
        public DomainParticipantProtocolQosPolicy(DomainParticipantProtocolQosPolicy other) {
            if (other == null) {
                return;
            }
            vendor_specific_entity = other.vendor_specific_entity;
        }

        public object Clone() {
            return new DomainParticipantProtocolQosPolicy(this);
        }

        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.vendor_specific_entity);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.DomainParticipantProtocolQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            return
                (this.vendor_specific_entity.Equals(other.vendor_specific_entity));
        }

        /// <summary>
        /// Null, or any object that is not this type, casts to null and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.DomainParticipantProtocolQosPolicy);
        }

        public override string ToString() {
            return DomainParticipantProtocolQosPolicySupport.Instance.ToString(this);
        }

    }

}
