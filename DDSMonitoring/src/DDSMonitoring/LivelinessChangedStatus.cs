/*
 * Carries four integer liveliness counters and the last publication handle, with copying, value
 * equality, hashing and text output built on those five fields. Clone runs the copy constructor,
 * which gives the copy its own handle object, so later changes to the copy's handle leave the
 * source alone. Equals and GetHashCode read the same fields, keeping equal objects on equal hash
 * codes.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class LivelinessChangedStatus : IDataTransportType, ICloneable, IEquatable<LivelinessChangedStatus>
    {
        public int alive_count { get; set; }
        public int not_alive_count { get; set; }
        public int alive_count_change { get; set; }
        public int not_alive_count_change { get; set; }
        public RENLAREXInstanceHandle last_publication_handle { get; set; }
    
        /// <summary>
        /// Starting with a fresh handle means a default-built status never holds a null
        /// last_publication_handle.
        /// </summary>
        public LivelinessChangedStatus()
        {
            last_publication_handle = new RENLAREXInstanceHandle();
        }
    
        /// <summary>
        /// The handle argument is stored as given, so passing null produces a status with a null
        /// handle, unlike the parameterless constructor.
        /// </summary>
        public LivelinessChangedStatus(int alive_count, int not_alive_count, int alive_count_change, int not_alive_count_change, RENLAREXInstanceHandle last_publication_handle)
        {
            this.alive_count = alive_count;
            this.not_alive_count = not_alive_count;
            this.alive_count_change = alive_count_change;
            this.not_alive_count_change = not_alive_count_change;
            this.last_publication_handle = last_publication_handle;
        }
    
        /// <summary>
        /// On a null source this returns before any assignment; it does not chain to the
        /// parameterless constructor, so the counters stay zero and last_publication_handle stays
        /// null.
        /// </summary>
        public LivelinessChangedStatus(LivelinessChangedStatus other)
        {
            if (other == null)
            {
                return;
            }
            alive_count = other.alive_count;
            not_alive_count = other.not_alive_count;
            alive_count_change = other.alive_count_change;
            not_alive_count_change = other.not_alive_count_change;
            // Builds a new handle through RENLAREXInstanceHandle's copy constructor instead of reusing
            // the source's reference.
            last_publication_handle = new RENLAREXInstanceHandle(other.last_publication_handle);
        }
    
        public Object Clone()
        {
            return new LivelinessChangedStatus(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(alive_count);
            hashCode.Add(not_alive_count);
            hashCode.Add(alive_count_change);
            hashCode.Add(not_alive_count_change);
            // The handle's contribution comes from its own GetHashCode, and a null handle adds a
            // fixed value, so hashing does not throw here.
            hashCode.Add(last_publication_handle);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(LivelinessChangedStatus other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (!alive_count.Equals(other.alive_count))
            {
                return false;
            }
            if (!not_alive_count.Equals(other.not_alive_count))
            {
                return false;
            }
            if (!alive_count_change.Equals(other.alive_count_change))
            {
                return false;
            }
            if (!not_alive_count_change.Equals(other.not_alive_count_change))
            {
                return false;
            }
            // object.Equals treats two null handles as equal and exactly one null as unequal
            // before it calls the handle's own Equals, so a null handle on either side does not
            // throw.
            if (!object.Equals(last_publication_handle, other.last_publication_handle))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            return Equals(obj as LivelinessChangedStatus);
        }
    
        public override String ToString()
        {
            return LivelinessChangedStatusSupport.Instance.ToString(this);
        }
    }
}
