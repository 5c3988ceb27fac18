/*
 * Holds a map of named string entries, each with a propagate flag, as an immutable value
 * changeable at any time. The FromDictionary overloads build instances from plain string maps,
 * entry maps or immutable maps, and return the shared Default whenever the input is empty. With
 * edits a builder copy and passes the result back through FromDictionary. Native conversion uses
 * PropertyHelper in both directions, and ToStringDictionary flattens the entries back to plain
 * strings.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System.Collections.Immutable;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Diagnostics;

    using Renlarex.Utility;
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.NativeInterface.Helpers;
    using Renlarex.Dds.NativeInterface.Generated;

    [DebuggerDisplay("Count = {Value.Count}")]
    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class Property : IEquatable<Property>
    {
        /// <summary>
        /// Implicit conversions let a plain string or a (string, bool) tuple stand in for an Entry.
        /// A plain string, for example "on", becomes an entry with Propagate false.
        /// </summary>
        public readonly struct Entry
        {
            public string Value
            {
                get;
            }

            public bool Propagate
            {
                get;
            }

            public Entry(string value, bool propagate = false)
            {
                Value = value;
                Propagate = propagate;
            }

            public static implicit operator Entry(string value)
            {
                return new Entry(value);
            }

            public static implicit operator Entry((string, bool) entry)
            {
                return new Entry(entry.Item1, entry.Item2);
            }
        }

        #region ValueProperty

        public ImmutableDictionary<string, Entry> Value
        {
            get;
        }

        /// <summary>
        /// AddRange copies the entries, so later changes to the source dictionary do not affect the
        /// property.
        /// </summary>
        public static Property FromDictionary(
            IDictionary<string, Entry> value)
        {
            if (value.NotNull().Count != 0)
            {
                return new Property(ImmutableDictionary<string, Entry>.Empty.AddRange(value));
            }

            return Default;
        }

        /// <summary>
        /// Gives every value the same propagate flag.
        /// </summary>
        public static Property FromDictionary(
            IDictionary<string, string> dict, bool propagate = false)
        {
            if (dict.NotNull().Count == 0)
            {
                return Default;
            }

            ImmutableDictionary<string, Entry>.Builder builder =
                ImmutableDictionary<string, Entry>.Empty.ToBuilder();

            foreach (var pair in dict)
            {
                builder.Add(pair.Key, new Entry(pair.Value, propagate));
            }

            return new Property(builder.ToImmutable());
        }

        public static Property FromDictionary(
            ImmutableDictionary<string, Entry> value)
        {
            if (value.NotNull().Count != 0)
            {
                return new Property(value);
            }

            return Default;
        }

        /// <summary>
        /// An edit that leaves the dictionary empty returns Default rather than a new empty
        /// Property.
        /// </summary>
        public Property With(
            Action<ImmutableDictionary<string, Entry>.Builder> build)
        {
            ImmutableDictionary<string, Entry>.Builder builder = Value.ToBuilder();
            build(builder);
            return FromDictionary(builder.ToImmutable());
        }

        /// <summary>
        /// Propagate flags are dropped; only each key and its string value are copied.
        /// </summary>
        public Dictionary<string, string> ToStringDictionary()
        {
            var result = new Dictionary<string, string>(Value.Count);
            foreach (KeyValuePair<string, Entry> pair in Value)
            {
                result.Add(pair.Key, pair.Value.Value);
            }
            return result;
        }

        #endregion ValueProperty

        #region Constructors

        private Property(ImmutableDictionary<string, Entry> value)
        {
            Value = value.NotNull();
        }

        #endregion Constructors

        #region NativeHandling

        internal static Property FromNative(
            ref DDS_PropertyQosPolicy native)
        {
            return FromDictionary(PropertyHelper.FromNative(ref native.value));
        }

        internal void ToNative(ref DDS_PropertyQosPolicy native)
        {
            PropertyHelper.ToNative(Value, ref native.value);
        }

        #endregion NativeHandling

        #region ObjectOverridables

        public override bool Equals(object? other)
            => Equals(other as Property);

        /// <summary>
        /// Uses only the entry count as the hash. Equal properties therefore hash alike, but every
        /// map of the same size collides.
        /// </summary>
        public override int GetHashCode()
            => Value.Count;

        public bool Equals(Property? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the key and entry pairs as a sequence. Entry is a struct, so its Value and
            // Propagate are compared field by field.
            return Value.SequenceEqual(other.Value);
        }

        public static Property Default
        {
            get;
        } = new Property(ImmutableDictionary<string, Entry>.Empty);

        #endregion ObjectOverridables
    }

    
}
