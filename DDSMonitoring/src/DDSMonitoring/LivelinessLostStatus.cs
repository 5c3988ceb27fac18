/*
 * Holds total_count and total_count_change as two integers in a transportable type that can be
 * copied, compared by value, hashed and printed; Clone goes through the copy constructor and
 * GetHashCode combines exactly the fields Equals compares.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class LivelinessLostStatus : IDataTransportType, ICloneable, IEquatable<LivelinessLostStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
    
        public LivelinessLostStatus()
        {
        }
    
        public LivelinessLostStatus(int total_count, int total_count_change)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
        }
    
        /// <summary>
        /// Copying from null returns early and leaves both counters at zero, matching a
        /// default-built instance.
        /// </summary>
        public LivelinessLostStatus(LivelinessLostStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
        }
    
        public Object Clone()
        {
            return new LivelinessLostStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(LivelinessLostStatus other)
        {
            if (other == null)
            {
                return false;
            }
            // A reference check, since no == operator is declared here: the same object is equal
            // to itself without any field comparisons.
            if (this == other)
            {
                return true;
            }
            if (!total_count.Equals(other.total_count))
            {
                return false;
            }
            // Both counters must match; for example (5, 1) and (5, 2) pass the first check, fail
            // here and compare unequal.
            if (!total_count_change.Equals(other.total_count_change))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as LivelinessLostStatus);
        }
    
        public override String ToString()
        {
            return LivelinessLostStatusSupport.Instance.ToString(this);
        }
    }
}
