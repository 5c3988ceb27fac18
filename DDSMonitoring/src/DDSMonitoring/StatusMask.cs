/*
 * Stores one ulong Value in a transportable type with copying, value equality, hashing and text
 * output, all driven by that single field.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DDSMonitoring
{
    public class StatusMask : IDataTransportType, ICloneable, IEquatable<StatusMask>
    {
        public ulong Value { get; set; }
    
        public StatusMask()
        {
        }
    
        public StatusMask(ulong Value)
        {
            this.Value = Value;
        }
    
        /// <summary>
        /// A null source leaves Value at zero, matching the parameterless constructor.
        /// </summary>
        public StatusMask(StatusMask other)
        {
            if (other == null)
            {
                return;
            }
            Value = other.Value;
        }
    
        public Object Clone()
        {
            return new StatusMask(this);
        }
    
        override public int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }
    
        public bool Equals(StatusMask other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // Two masks are equal exactly when their Value numbers match, and GetHashCode uses
            // only that number, so equal masks hash alike.
            if (!Value.Equals(other.Value))
            {
                return false;
            }
            return true;
        }
        
        public override bool Equals(Object obj)
        {
            // Because of the as cast, a StatusKind with the same number is still unequal to a
            // StatusMask.
            return Equals(obj as StatusMask);
        }
    
        public override String ToString()
        {
            return StatusMaskSupport.Instance.ToString(this);
        }
    }
}
