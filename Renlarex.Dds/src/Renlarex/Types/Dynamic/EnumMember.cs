/*
 * Holds one enumerator's name and ordinal as an immutable value, and two enumerators are equal
 * when both the name and the ordinal match.
 */
using System;
using Omg.Types.Dynamic;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Represents enumerations in IDL.
    /// </summary>
    /// <remarks>Not meant to be used by end users.</remarks>
    public class EnumMember : IEnumMember, IEquatable<EnumMember>
    {
        public string Name
        {
            get;
        }

        public int Ordinal
        {
            get;
        }

        public EnumMember(string name, int ordinal)
        {
            // The name goes through NotNull, while the ordinal is stored exactly as given.
            Name = name.NotNull();
            Ordinal = ordinal;
        }

        public override bool Equals(object other) => Equals(other as EnumMember);

        public override int GetHashCode() => HashCode.Combine(Name, Ordinal);

        public bool Equals(EnumMember other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            return Name == other.Name && Ordinal == other.Ordinal;
        }

        public override string ToString()
        {
            // Only the name is returned, so enumerators with different ordinals print the same way
            // when their names match.
            return Name;
        }
    }
}
