/*
 * Carries one intermediate point as a value object for the data message bus. It can be built
 * empty, from values or as a deep copy, and it compares by value. Equals, GetHashCode and the copy
 * constructor all walk the same five members, so a member added to one must be added to the
 * others.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// An intermediate point of a performance, keyed by Code, with its name, whether it is the last or next point and its specifications.
    /// Written from the members that BaseIntermediatePlugin describes and BaseIntermediateUnmanaged reads and writes.
    /// </summary>
    public class BaseIntermediate : IDataTransportType, System.ICloneable, System.IEquatable<BaseIntermediate>
    {
        /// <summary>
        /// Code and Name start as empty strings, so Equals can call Code.Equals and Name.Equals on
        /// a default-built object.
        /// </summary>
        [Key]
        [Bound(10)]
        public string Code { get; set; } = string.Empty;

        [Bound(40)]
        public string Name { get; set; } = string.Empty;

        public bool IsLast { get; set; }

        public bool IsNext { get; set; }

        public Omg.Types.ISequence<BaseIntermediateSpecifications> Specifications { get; }

        public BaseIntermediate()
        {
            // A fresh empty sequence keeps Specifications non-null, which Count in GetHashCode and
            // SequenceEqual in Equals rely on.
            Specifications = new Renlarex.Types.Sequence<BaseIntermediateSpecifications>();
        }

        public BaseIntermediate(
            string Code,
            string Name,
            bool IsLast,
            bool IsNext,
            Omg.Types.ISequence<BaseIntermediateSpecifications> Specifications)
        {
            this.Code = Code;
            this.Name = Name;
            this.IsLast = IsLast;
            this.IsNext = IsNext;
            // The sequence passed in is stored as given, not copied, so later changes made through
            // the caller's reference show in this object.
            this.Specifications = Specifications;
        }

        public BaseIntermediate(BaseIntermediate other)
        {
            if (other is null)
            {
                return;
            }

            Code = other.Code;
            Name = other.Name;
            IsLast = other.IsLast;
            IsNext = other.IsNext;
            // Each specification is copied through its own copy constructor into a new sequence,
            // so edits to the clone's elements leave the source untouched.
            Specifications = new Renlarex.Types.Sequence<BaseIntermediateSpecifications>(other.Specifications.Select(element => new BaseIntermediateSpecifications(element)));
        }

        public object Clone()
        {
            return new BaseIntermediate(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(Name);
            hashCode.Add(IsLast);
            hashCode.Add(IsNext);
            hashCode.Add(Specifications.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseIntermediate other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Strings compare by ordinal value, and the specifications compare element by element
            // in order. The same two specifications in swapped order therefore make the objects
            // unequal.
            return Code.Equals(other.Code)
                && Name.Equals(other.Name)
                && IsLast.Equals(other.IsLast)
                && IsNext.Equals(other.IsNext)
                && Specifications.SequenceEqual(other.Specifications);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseIntermediate);
        }

        public override string ToString()
        {
            return BaseIntermediateSupport.Instance.ToString(this);
        }
    }
}
