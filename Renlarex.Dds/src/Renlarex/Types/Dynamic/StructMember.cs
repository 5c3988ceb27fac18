/*
 * Describes one struct field, holding its name, its DynamicType, a member id and the external, key
 * and optional flags. Equality and hashing compare the name, the type and the three flags but
 * leave out the id, so two fields that differ only by id are equal.
 */
using System;
using Omg.Types.Dynamic;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Represents struct field in IDL.
    /// </summary>
    /// <remarks>Not meant to be used by end users.</remarks>
    public class StructMember : IStructMember, IEquatable<StructMember>
    {
        /// <summary>
        /// This is the default id used when the constructor is called without an explicit id.
        /// </summary>
        public const int InvalidMemberId = int.MaxValue;

        public string Name
        {
            get;
        }

        public DynamicType Type
        {
            get;
        }

        IDynamicType IAggregationMember.Type => Type;

        public bool IsExternal
        {
            get;
        }

        /// <summary>
        /// The member identifier.
        /// </summary>
        public int Id
        {
            get;
        }

        /// <summary>
        /// A boolean value indicating whether or not this field is part of the DynamicData keys.
        /// </summary>
        public bool IsKey
        {
            get;
        }

        public bool IsOptional
        {
            get;
        }

        public StructMember(string name, DynamicType type, int id = InvalidMemberId, bool isExternal = false, bool isKey = false, bool isOptional = false)
        {
            // The name is stored unchecked, while the type is passed through NotNull.
            Name = name;
            Id = id;
            Type = type.NotNull();
            IsExternal = isExternal;
            IsKey = isKey;
            IsOptional = isOptional;
        }

        public override bool Equals(object other) => Equals(other as StructMember);

        public override int GetHashCode() => HashCode.Combine(Name, Type, IsExternal, IsKey, IsOptional);

        public bool Equals(StructMember other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            // The type is compared with DynamicType.Equals, which compares native type codes when
            // the two type objects are not the same instance.
            return Name == other.Name
                            && Type.Equals(other.Type)
                            && IsExternal == other.IsExternal
                            && IsKey == other.IsKey
                            && IsOptional == other.IsOptional;
        }

        public override string ToString()
        {
            // The result is the type's Name, then a space, then the field name.
            return $"{Type.Name} {Name}";
        }
    }
}
