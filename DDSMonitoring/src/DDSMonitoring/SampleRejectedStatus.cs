/*
 * Holds two integer counters, a SampleRejectedStatusKind reason and the last instance handle, with
 * copying, value equality, hashing and text output over those four fields. Clone goes through the
 * copy constructor, which gives the copy its own handle object, and Equals checks the fields in
 * the order GetHashCode adds them.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class SampleRejectedStatus : IDataTransportType, ICloneable, IEquatable<SampleRejectedStatus>
    {
        public int total_count { get; set; }
        public int total_count_change { get; set; }
        public SampleRejectedStatusKind last_reason { get; set; }
        public RENLAREXInstanceHandle last_instance_handle { get; set; }
    
        /// <summary>
        /// Starting with a fresh handle means a default-built status never holds a null
        /// last_instance_handle.
        /// </summary>
        public SampleRejectedStatus()
        {
            // The reason starts as NOT_REJECTED; the other constructors take it from their
            // argument or source.
            last_reason = SampleRejectedStatusKind.NOT_REJECTED;
            last_instance_handle = new RENLAREXInstanceHandle();
        }
    
        /// <summary>
        /// Both the reason and the handle are stored as passed, so a null handle is kept.
        /// </summary>
        public SampleRejectedStatus(int total_count, int total_count_change, SampleRejectedStatusKind last_reason, RENLAREXInstanceHandle last_instance_handle)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
            this.last_reason = last_reason;
            this.last_instance_handle = last_instance_handle;
        }
    
        /// <summary>
        /// A null source skips every assignment, so the counters are zero, last_reason keeps its
        /// type's default and last_instance_handle is null, since the parameterless constructor is
        /// not chained.
        /// </summary>
        public SampleRejectedStatus(SampleRejectedStatus other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
            last_reason = other.last_reason;
            // Builds a new handle through RENLAREXInstanceHandle's copy constructor instead of reusing
            // the source's reference.
            last_instance_handle = new RENLAREXInstanceHandle(other.last_instance_handle);
        }
    
        public Object Clone()
        {
            return new SampleRejectedStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(total_count);
            hashCode.Add(total_count_change);
            hashCode.Add(last_reason);
            // A null handle adds a fixed value to the hash rather than throwing.
            hashCode.Add(last_instance_handle);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(SampleRejectedStatus other)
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
            if (!last_reason.Equals(other.last_reason))
            {
                return false;
            }
            // The null handling is spelled out by hand: two null handles match, exactly one null
            // fails, and otherwise the handle's Equals decides, the same outcomes object.Equals
            // gives in the other status types.
            if (last_instance_handle is null ? !(other.last_instance_handle is null) : !last_instance_handle.Equals(other.last_instance_handle))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as SampleRejectedStatus);
        }
    
        public override String ToString()
        {
            return SampleRejectedStatusSupport.Instance.ToString(this);
        }
    }
}
