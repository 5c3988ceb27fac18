/*
 * Carries three integer counters and a sequence of QosPolicyCount entries, with deep copying,
 * value equality, hashing and text output. Clone relies on the copy constructor to rebuild every
 * entry, Equals walks the sequence in order, and GetHashCode uses only its length.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;
using Omg.Types;
using Renlarex.Types;


namespace DDSMonitoring
{
    public class RequestedIncompatibleQosStatus : IDataTransportType, ICloneable, IEquatable<RequestedIncompatibleQosStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
        public int last_policy_id { get; set; }
        
        /// <summary>
        /// With only a getter, the policies reference is fixed once a constructor has set it.
        /// </summary>
        [Bound(64)]
        public ISequence<QosPolicyCount> policies { get; }
    
        public RequestedIncompatibleQosStatus()
        {
            policies = new Sequence<QosPolicyCount>();
        }
    
        /// <summary>
        /// The passed sequence is stored by reference, not copied, so the caller and the status
        /// share it.
        /// </summary>
        public RequestedIncompatibleQosStatus(int total_count, int total_count_change, int last_policy_id, ISequence<QosPolicyCount> policies)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
            this.last_policy_id = last_policy_id;
            this.policies = policies;
        }
    
        /// <summary>
        /// A null source returns before any assignment, leaving the counters zero and policies
        /// null, since the parameterless constructor is not chained.
        /// </summary>
        public RequestedIncompatibleQosStatus(RequestedIncompatibleQosStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
            last_policy_id = other.last_policy_id;
            // Each entry is rebuilt through QosPolicyCount's copy constructor, so the clone shares
            // no entry objects with the source, and a null entry turns into (0, 0).
            policies = new Sequence<QosPolicyCount>(other.policies.Select(element => new QosPolicyCount(element)));
        }
    
        public Object Clone()
        {
            return new RequestedIncompatibleQosStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            hashCode.Add(last_policy_id);
            // Only the number of entries is hashed, which keeps equal statuses on equal hashes;
            // statuses whose sequences are [(7, 1)] and [(7, 2)] collide and are told apart by
            // Equals.
            hashCode.Add(policies.Count);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(RequestedIncompatibleQosStatus other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (!total_count.Equals(other.total_count))
            {
                return false;
            }
            if (!total_count_change.Equals(other.total_count_change))
            {
                return false;
            }
            if (!last_policy_id.Equals(other.last_policy_id))
            {
                return false;
            }
            // Entries are matched pairwise in order through QosPolicyCount's equality, so the same
            // entries in a different order make the statuses unequal.
            if (!policies.SequenceEqual(other.policies))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as RequestedIncompatibleQosStatus);
        }
    
        public override String ToString()
        {
            return RequestedIncompatibleQosStatusSupport.Instance.ToString(this);
        }
    }
}
