/*
 * Defines two transport data types: one name/value property with a propagate flag, and a policy
 * holding a bounded sequence of such properties. Each has a copy constructor that Clone wraps,
 * value equality with a matching hash, and a ToString that hands formatting to a per-type support
 * singleton. The policy's copy constructor deep-copies its properties one by one, and its Equals
 * compares the two sequences element by element, in order, through the property's Equals.
 */
using System;
using System.Linq;
using Omg.Types;
using Renlarex.Types;
using Renlarex.Types.Dds;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class Property_t : IDataTransportType
                                    , ICloneable, IEquatable<Property_t>
    {
        /// <summary>
        /// The Bound limits on name (127) and value (511) are attributes only; these setters accept
        /// strings of any length.
        /// </summary>
        [Bound(127)]
        public string name { get; set; } = string.Empty;
        [Bound(511)]
        public string value { get; set; } = string.Empty;
        public bool propagate { get; set; } 

        #region Constructors

        public Property_t() {}

        /// <summary>
        /// Assigns the arguments as given, so a null name or value is stored as null in place of
        /// the empty-string defaults.
        /// </summary>
        public Property_t(string name, string value, bool propagate) {
            this.name = name;this.value = value;
            this.propagate = propagate;
        }

        /// <summary>
        /// A null source returns early, leaving empty strings and false.
        /// </summary>
        public Property_t(Property_t other) {
            if (other == null) {
                return;
            }
            name = other.name;
            value = other.value;
            propagate = other.propagate;
        }

        public object Clone()
        {
            return new Property_t(this);
        }


        #endregion

        #region Equality

        public override int GetHashCode() {
            var hashCode = default(HashCode);
            hashCode.Add(name);
            hashCode.Add(value);
            hashCode.Add(propagate);

            return hashCode.ToHashCode();
        }

        public bool Equals(Property_t other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Calls Equals on this instance's own strings, so name and value are expected non-null
            // here; string.Equals(string) compares ordinally and is case-sensitive.
            return name.Equals(other.name) && value.Equals(other.value) && propagate.Equals(other.propagate);
        }

        public override bool Equals(object obj) {
            return Equals(obj as Property_t);
        }

        #endregion

        #region ToString

        public override string ToString() {
            return Property_tSupport.Instance.ToString(this);
        }

        #endregion
    }

    public class PropertyQosPolicy : IDataTransportType
                                   , ICloneable, IEquatable<PropertyQosPolicy>
    {
        [Bound(64)]
        public Omg.Types.ISequence<Property_t> value { get; } 

        #region Constructors

        public PropertyQosPolicy() {
            this.value = new Sequence<Property_t>();
        }

        /// <summary>
        /// Keeps the caller's sequence object itself, so later changes to that sequence show
        /// through this policy.
        /// </summary>
        public PropertyQosPolicy(Omg.Types.ISequence<Property_t> value) {
            this.value = value;
        }

        /// <summary>
        /// A null source returns early; value is get-only and so stays null.
        /// </summary>
        public PropertyQosPolicy(PropertyQosPolicy other) {
            if (other == null) {
                return;
            }
            // Each element is rebuilt with the Property_t copy constructor, so the copy and the
            // source share no Property_t object.
            this.value = new Sequence<Property_t>(other.value.Select(element => new Property_t(element)));
        }

        public object Clone()
        {
            return new PropertyQosPolicy(this);
        }


        #endregion

        #region Equality
        /// <summary>
        /// Hashes only the element count, which stays consistent with Equals because equal
        /// sequences have equal counts; for example, two policies each holding three different
        /// properties get the same hash but are not equal.
        /// </summary>
        public override int GetHashCode() {
            var hashCode = default(HashCode);
            hashCode.Add(this.value.Count);

            return hashCode.ToHashCode();
        }

        public bool Equals(PropertyQosPolicy other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual compares in order using Property_t's Equals, so a policy holding [a,
            // b] is not equal to one holding [b, a].
            return value.SequenceEqual(other.value);
        }

        public override bool Equals(object obj) {
            return Equals(obj as PropertyQosPolicy);
        }

        #endregion

        #region ToString

        public override string ToString() {
            return PropertyQosPolicySupport.Instance.ToString(this);
        }

        #endregion
    }
}
