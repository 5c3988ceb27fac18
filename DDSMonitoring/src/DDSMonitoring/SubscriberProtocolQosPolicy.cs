/*
 * Wraps the single boolean flag vendor_specific_entity as a comparable, cloneable value, used as
 * SubscriberQos.protocol. Default construction sets the flag to false, and equality, hashing and
 * copying all rest on that one flag.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Annotations = Renlarex.Types.Annotations;
namespace DDSMonitoring
{
    public class SubscriberProtocolQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<SubscriberProtocolQosPolicy>
    {

        public bool vendor_specific_entity { get; set; }

        public SubscriberProtocolQosPolicy()
        {

            vendor_specific_entity = false;

        }

        public SubscriberProtocolQosPolicy(bool vendor_specific_entity)
        {
            this.vendor_specific_entity = vendor_specific_entity;
        }

        /// <summary>
        /// The flag is a bool, so a null source leaves it at false, the same state the
        /// parameterless constructor gives.
        /// </summary>
        public SubscriberProtocolQosPolicy(SubscriberProtocolQosPolicy other)
        {
            if ( other == null )
            {
                return;
            }
            vendor_specific_entity = other.vendor_specific_entity;

        }

        public override bool Equals(object val)
        {
            return Equals(val as SubscriberProtocolQosPolicy);
        }

        /// <summary>
        /// With one bool as input there are only two hash values within a process, one for false
        /// and one for true. System.HashCode's per-process seed makes those two values differ
        /// between runs.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode __result = new HashCode();
            __result.Add(vendor_specific_entity);
            return __result.ToHashCode();
        }

        public object Clone()
        {
            return new SubscriberProtocolQosPolicy(this);
        }
        public bool Equals(SubscriberProtocolQosPolicy other)
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            if(!vendor_specific_entity.Equals(other.vendor_specific_entity)) {
                return false;
            }       
            return true;
        }

        public override string ToString()
        {
            return SubscriberProtocolQosPolicySupport.Instance.ToString(this);
        }

    }

}
