/*
 * Holds two integer counters and the last instance handle, with copying, value equality, hashing
 * and text output over those three fields. The copy constructor, used by Clone, builds a separate
 * handle object for the copy, and Equals and GetHashCode use the same fields so equal objects hash
 * alike.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class OfferedDeadlineMissedStatus : IDataTransportType, ICloneable, IEquatable<OfferedDeadlineMissedStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
        public RENLAREXInstanceHandle last_instance_handle { get; set; }
    
        /// <summary>
        /// Starting with a fresh handle means a default-built status never holds a null
        /// last_instance_handle.
        /// </summary>
        public OfferedDeadlineMissedStatus()
        {
            last_instance_handle = new RENLAREXInstanceHandle();
        }
    
        /// <summary>
        /// Stores the supplied handle reference as is; a null argument leaves last_instance_handle
        /// null, which the parameterless constructor never does.
        /// </summary>
        public OfferedDeadlineMissedStatus(int total_count, int total_count_change, RENLAREXInstanceHandle last_instance_handle)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
            this.last_instance_handle = last_instance_handle;
        }
    
        /// <summary>
        /// A null source ends the constructor before any assignment, leaving zero counters and a
        /// null last_instance_handle, because the parameterless constructor is not chained.
        /// </summary>
        public OfferedDeadlineMissedStatus(OfferedDeadlineMissedStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
            // Builds a new handle through RENLAREXInstanceHandle's copy constructor instead of reusing
            // the source's reference.
            last_instance_handle = new RENLAREXInstanceHandle(other.last_instance_handle);
        }
    
        public Object Clone()
        {
            return new OfferedDeadlineMissedStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            // The handle is hashed through its own GetHashCode, and a null handle adds a fixed
            // value instead of throwing.
            hashCode.Add(last_instance_handle);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(OfferedDeadlineMissedStatus other)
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
            // object.Equals counts two null handles as equal and a single null as unequal, and
            // otherwise defers to the handle's Equals.
            if (!object.Equals(last_instance_handle, other.last_instance_handle))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as OfferedDeadlineMissedStatus);
        }
    
        public override String ToString()
        {
            return OfferedDeadlineMissedStatusSupport.Instance.ToString(this);
        }
    }
}
