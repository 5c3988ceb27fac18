/*
 * Carries five integer match counters and the last publication handle, and supports copying, value
 * equality, hashing and text output over those six fields. Clone relies on the copy constructor,
 * which creates a separate handle object for the copy. Equals compares the fields in the order
 * GetHashCode adds them and returns false at the first mismatch, so equal statuses always share a
 * hash code.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class SubscriptionMatchedStatus : IDataTransportType, ICloneable, IEquatable<SubscriptionMatchedStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
        public int current_count { get; set; }
        public int current_count_peak { get; set; }
        public int current_count_change { get; set; }
        public RENLAREXInstanceHandle last_publication_handle { get; set; }
    
        /// <summary>
        /// Starting with a fresh handle means a default-built status never holds a null
        /// last_publication_handle.
        /// </summary>
        public SubscriptionMatchedStatus()
        {
            last_publication_handle = new RENLAREXInstanceHandle();
        }
    
        /// <summary>
        /// The handle is stored exactly as passed, so a null argument yields a null
        /// last_publication_handle, which the parameterless constructor never produces.
        /// </summary>
        public SubscriptionMatchedStatus(int total_count, int total_count_change, int current_count, int current_count_peak, int current_count_change, RENLAREXInstanceHandle last_publication_handle)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
            this.current_count = current_count;
            this.current_count_peak = current_count_peak;
            this.current_count_change = current_count_change;
            this.last_publication_handle = last_publication_handle;
        }
    
        /// <summary>
        /// A null source ends the constructor before any assignment; with no chaining to the
        /// parameterless constructor, the five counters stay zero and last_publication_handle stays
        /// null.
        /// </summary>
        public SubscriptionMatchedStatus(SubscriptionMatchedStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
            current_count = other.current_count;
            current_count_peak = other.current_count_peak;
            current_count_change = other.current_count_change;
            // Builds a new handle through RENLAREXInstanceHandle's copy constructor instead of reusing
            // the source's reference.
            last_publication_handle = new RENLAREXInstanceHandle(other.last_publication_handle);
        }
    
        public Object Clone()
        {
            return new SubscriptionMatchedStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            hashCode.Add(current_count);
            hashCode.Add(current_count_peak);
            hashCode.Add(current_count_change);
            // The handle's own GetHashCode supplies its part of the hash, and a null handle adds a
            // fixed value instead of throwing.
            hashCode.Add(last_publication_handle);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(SubscriptionMatchedStatus other)
        {
            if (other == null)
            {
                return false;
            }
            // A reference check, since this class declares no == operator: one instance compared
            // with itself returns true without reading any field.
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
            if (!current_count.Equals(other.current_count))
            {
                return false;
            }
            if (!current_count_peak.Equals(other.current_count_peak))
            {
                return false;
            }
            if (!current_count_change.Equals(other.current_count_change))
            {
                return false;
            }
            // object.Equals treats two null handles as equal and one null handle as unequal, and
            // otherwise uses the handle's Equals, so a null handle on either side does not throw.
            if (!object.Equals(last_publication_handle, other.last_publication_handle))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            // Null or an object of another type becomes null through the as cast, which the typed
            // overload turns into false.
            return Equals(obj as SubscriptionMatchedStatus);
        }
    
        public override String ToString()
        {
            return SubscriptionMatchedStatusSupport.Instance.ToString(this);
        }
    }
}
