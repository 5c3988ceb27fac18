/*
 * Holds two integer counters and a SampleLostStatusKind reason, with copying, value equality,
 * hashing and text output over those three fields. The copy constructor behind Clone assigns the
 * three fields across, and Equals and GetHashCode read the same three fields, so equal statuses
 * share a hash code.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class SampleLostStatus : IDataTransportType, ICloneable, IEquatable<SampleLostStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
        public SampleLostStatusKind last_reason { get; set; }
    
        public SampleLostStatus()
        {
            // The reason starts as NOT_LOST, whereas the other constructors take it from their
            // argument or source.
            last_reason = SampleLostStatusKind.NOT_LOST;
        }
    
        public SampleLostStatus(int total_count, int total_count_change, SampleLostStatusKind last_reason)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
            this.last_reason = last_reason;
        }
    
        /// <summary>
        /// A null source returns before any assignment, so the counters are zero and last_reason is
        /// left at its type's default, since the parameterless constructor is not chained.
        /// </summary>
        public SampleLostStatus(SampleLostStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
            last_reason = other.last_reason;
        }
    
        public Object Clone()
        {
            return new SampleLostStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            // The reason is mixed in after the counters, matching the order Equals compares them.
            hashCode.Add(last_reason);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(SampleLostStatus other)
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
            // A differing reason alone makes two statuses unequal even when both counters match.
            if (!last_reason.Equals(other.last_reason))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as SampleLostStatus);
        }
    
        public override String ToString()
        {
            return SampleLostStatusSupport.Instance.ToString(this);
        }
    }
}
