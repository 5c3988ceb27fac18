/*
 * Wraps one long as a transport type with a copy constructor, Clone built on that copy
 * constructor, equality and hashing on the single value, and text formatting handed to the
 * DiscreteVariableSupport singleton.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.monitoring
{
    /// <summary>
    /// Class definition for DiscreteVariable.
    /// </summary>
    public class DiscreteVariable : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<DiscreteVariable>
    {
        /* language=C# property */
        public long Value { get; set; }

        /// <summary>
        /// Value keeps the long default of 0.
        /// </summary>
        public DiscreteVariable()
        {

        }

        public DiscreteVariable(
            long Value)
        {
            this.Value = Value;
        }

        public DiscreteVariable(DiscreteVariable other)
        {
            // A null source leaves Value at 0, the same state the parameterless constructor gives.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            Value = other.Value;
        }

        public object Clone()
        {
            return new DiscreteVariable(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // The hash comes from Value alone, matching Equals, so two variables holding 42 both
            // hash and compare alike.
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        public bool Equals(DiscreteVariable other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            return Value.Equals(other.Value);
        }

        public override bool Equals(Object obj)
        {
            // Arguments that are not DiscreteVariable become null through the as cast and compare
            // unequal.
            return Equals(obj as DiscreteVariable);
        }

        public override string ToString()
        {
            return DiscreteVariableSupport.Instance.ToString(this);
        }
    }
}
