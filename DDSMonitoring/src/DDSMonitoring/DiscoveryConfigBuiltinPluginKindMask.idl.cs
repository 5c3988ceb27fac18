/*
 * Wraps a single Int32 Value in a class whose copy, equality and hashing all reduce to that one
 * integer, and delegates ToString to DiscoveryConfigBuiltinPluginKindMaskSupport.Instance.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class DiscoveryConfigBuiltinPluginKindMask : ICloneable, IEquatable<DiscoveryConfigBuiltinPluginKindMask>, IDataTransportType
    {
        public System.Int32 Value
        { 
            get;
            set;
        }

        public DiscoveryConfigBuiltinPluginKindMask() 
        {

        }

        /// <summary>
        /// Any Int32 is accepted; nothing checks which bits are set.
        /// </summary>
        public DiscoveryConfigBuiltinPluginKindMask(System.Int32 Value) 
        { 
            this.Value = Value;

        }

        public DiscoveryConfigBuiltinPluginKindMask(DiscoveryConfigBuiltinPluginKindMask other)
        {
            // A null source leaves Value at 0, the same as the parameterless constructor.
            if (other == null) {
                return;
            }

            Value = other.Value;
        } 

        public object Clone()
        {
            return new DiscoveryConfigBuiltinPluginKindMask(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(DiscoveryConfigBuiltinPluginKindMask other)
        {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // Two instances are equal exactly when their Value integers match. For example, new
            // DiscoveryConfigBuiltinPluginKindMask(5) equals any other instance built with 5.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj) 
        {
            return Equals(obj as DiscoveryConfigBuiltinPluginKindMask);
        }

        public override System.String ToString()
        {
            return DiscoveryConfigBuiltinPluginKindMaskSupport.Instance.ToString(this);
        }
    }
}
