/*
 * Pairs an integer policy_id with an integer count in a transportable type that can be copied,
 * compared by value, hashed and printed. The incompatible-QoS status types copy their policies
 * entries through this copy constructor and compare them through the typed Equals.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Omg.Types;
using Renlarex.Types;


namespace DDSMonitoring
{
    public class QosPolicyCount : IDataTransportType, ICloneable, IEquatable<QosPolicyCount>
    {
        public int policy_id { get; set; }
        public int count { get; set; }
    
        public QosPolicyCount()
        {
        }
    
        public QosPolicyCount(int policy_id, int count)
        {
            this.policy_id = policy_id;
            this.count = count;
        }
    
        /// <summary>
        /// A null source returns early and leaves both fields at zero, so a null entry in a copied
        /// policies sequence becomes (0, 0).
        /// </summary>
        public QosPolicyCount(QosPolicyCount other)
        {
            if (other == null)
            {
                return;
            }
            policy_id = other.policy_id;
            count = other.count;
        }
    
        public Object Clone()
        {
            return new QosPolicyCount(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(policy_id);
            hashCode.Add(count);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(QosPolicyCount other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // policy_id is compared first and count second; for example (2, 5) and (2, 6) pass
            // this check and fail only at the count check.
            if (!policy_id.Equals(other.policy_id))
            {
                return false;
            }
            if (!count.Equals(other.count))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as QosPolicyCount);
        }
    
        public override String ToString()
        {
            return QosPolicyCountSupport.Instance.ToString(this);
        }
    }
}
