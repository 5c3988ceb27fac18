/*
 * Holds the managed DiscreteVariable sample, which wraps one long Value. It is registered under
 * the topic type name "renlarex::monitoring::DiscreteVariable" with an Alias attribute, and
 * DiscreteVariablePlugin maps it onto an Int64 alias. Equality and hashing depend on Value alone.
 */
using System;
using DDS = Renlarex.Dds;
using Renlarex.Types;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using renlarex.monitoring.Implementation;

namespace renlarex.monitoring
{
    [DDSTopicType("renlarex::monitoring::DiscreteVariable")]
    [Alias]
    public class DiscreteVariable : IEquatable<DiscreteVariable> {
        /// <summary>
        /// Default holds Value 0, the same value DiscreteVariableUnmanaged.Initialize sets.
        /// </summary>
        public static readonly DiscreteVariable Default = new DiscreteVariable(value: 0);
        ///
        /// Value of the discrete variable
        ///
        public long Value;
        ///
        /// Create new instance of DiscreteVariable
        ///
        public DiscreteVariable() {
        }
        ///
        /// Create new instance of DiscreteVariable
        ///
        /// <param name="value">[in] Value of the discrete variable </param>
        public DiscreteVariable(long value) {
            Value = value;
        }
        public override String ToString() {
            return "Struct renlarex.monitoring.DiscreteVariable"
                + "(Value: " + Value + ")";
        }
        public override bool Equals(Object other) {
            // A DiscreteVariable goes to the typed Equals and null gives false; any other object
            // is unwrapped through EqualityComparatorDynamic and tested again. The loop exits only
            // through one of these returns.
            while (true) {
                switch(other) {
                    case DiscreteVariable b: return  Equals(b);
                    case null: return false;
                    default:
                        other = DDS.EqualityComparatorDynamic.Instance.Unwrap(other);
                        break;
                }
            }
        }
        public bool Equals(DiscreteVariable other) {
            if (ReferenceEquals(other, null)) return false;
            // The long comparator decides equality, so two instances with equal Value are equal.
            var comparator = EqualityComparator<long>.Default;
            if(!comparator(Value, other.Value)) return false;
            return true;
        }
        public override int GetHashCode() {
            // The hash is built from Value only, which keeps it consistent with Equals.
            HashCode hashCode = new HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }
    }
}
