/*
 * Wraps two integer counters in a transportable type that can be copied, compared by value, hashed
 * and printed. Clone is built on the copy constructor, Equals(object) funnels into the typed
 * Equals, and GetHashCode mixes the same two fields that Equals checks, so equal instances always
 * hash alike.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class InconsistentTopicStatus : IDataTransportType, ICloneable, IEquatable<InconsistentTopicStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
    
        public InconsistentTopicStatus()
        {
        }
    
        public InconsistentTopicStatus(int total_count, int total_count_change)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
        }
    
        /// <summary>
        /// A null source returns at once, so both counters stay zero, the same as with the
        /// parameterless constructor.
        /// </summary>
        public InconsistentTopicStatus(InconsistentTopicStatus other)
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
            return new InconsistentTopicStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(InconsistentTopicStatus other)
        {
            if (other == null)
            {
                return false;
            }
            // No == operator is declared in this class, so this is a reference check that skips
            // the field comparisons for the same instance.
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
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            // The as cast turns null or an object of another type into null, which the typed
            // overload answers with false.
            return Equals(obj as InconsistentTopicStatus);
        }
    
        public override String ToString()
        {
            return InconsistentTopicStatusSupport.Instance.ToString(this);
        }
    }
}
