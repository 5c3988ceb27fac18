using System;
using System.Collections.Generic;
using System.Linq;

using Omg.Types.Dynamic;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{

    /// <summary>
    /// Represents a member in a union (a suboption), including its name, type,
    /// and labels that determine when this member is active.
    /// </summary>
    /// <remarks>
    /// For information on how to create a union type with members and discriminators, see <see cref="UnionType"/>.
    /// For definitions of terms used in this section, see the <a href="../../getting_started/extensible_types.html#type-system-terminology">Type System Terminology</a>.
    /// </remarks>
    public class UnionMember : IUnionMember, IEquatable<UnionMember>
    {
        /// <summary>
        /// Special Id indicating the ID was not set. Serialization and deserialization of a <see cref="UnionMember"/> with this Id will fail.
        /// </summary>
        public const int InvalidMemberId = int.MaxValue;


        /// <summary>
        /// Preprocessor constant used when defining the member labels (see the Labels property in IUnionMember).
        /// This constant indicates that the suboption/member will be selected if the discriminator matches
        /// any values for which there are no other labels.
        /// </summary>
        public const int DefaultLabel = 1 << 30 | 1;

        /// <summary> gets the name of this member </summary>
        public string Name { get; }

        /// <summary> gets the type of this member </summary>
        public DynamicType Type { get; }

        /// <summary>
        /// The explicit implementation lets the interface see the concrete DynamicType without a
        /// second property.
        /// </summary>
        IDynamicType IAggregationMember.Type => this.Type;

        /// <summary> gets is external </summary>
        public bool IsExternal { get; }

        /// <summary> gets the ID </summary>
        public int Id { get; }

        /// <summary> gets the labels </summary>
        public IEnumerable<int> Labels { get; }

        /// <summary>
        /// Constructor which takes the proper values.
        /// </summary>
        public UnionMember(string name, DynamicType type, IEnumerable<int> labels, int id = InvalidMemberId, bool isExternal = false)
        {
            this.Name = name;
            this.Id = id;
            // Only type goes through NotNull. Name and labels are stored as given, including null.
            this.Type = type.NotNull();
            this.IsExternal = isExternal;
            // Labels keeps the given reference, so later changes to that sequence show through
            // here and in Equals.
            this.Labels = labels;
        }

        /// <summary>
        /// Determine whether this <see cref="UnionMember"/> instance is equal to another object.
        /// </summary>
        public override bool Equals(object other)
        {
            // The as cast gives null for anything that is not a UnionMember, so this returns false
            // for those.
            return this.Equals(other as UnionMember);
        }

        /// <summary>
        /// Calculates the hashcode of this <see cref="UnionMember"/> member.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.Name);
            hash.Add(this.Type);
            hash.Add(this.Id);
            hash.Add(this.IsExternal);
            foreach (var label in this.Labels ?? Enumerable.Empty<int>())
            {
                hash.Add(label);
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// Determines whether this <see cref="UnionMember"/> instance is equal to another <see cref="UnionMember"/> instance.
        /// </summary>
        /// <returns>true if other instance is equal to this instance, false otherwise.</returns>
        public bool Equals(UnionMember other)
        {
            if (other is null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // When this member's Id is InvalidMemberId, any Id on other is accepted. Labels must
            // match element by element in order, so {1, 2} and {2, 1} differ. A null Labels on
            // either side makes SequenceEqual throw.
            return this.Name == other.Name &&
                this.Type.Equals(other.Type) &&
                this.IsExternal == other.IsExternal &&
                (this.Id == InvalidMemberId || this.Id == other.Id) &&
                this.Labels.SequenceEqual(other.Labels);
        }

        /// <summary>
        /// Returns the type name followed by the name of this member.
        /// </summary>
        public override string ToString()
        {
            return this.Type.Name + " " + this.Name;
        }
    }
}
