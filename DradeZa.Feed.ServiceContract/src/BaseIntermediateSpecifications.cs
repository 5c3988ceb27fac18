/*
 * Holds the values at one intermediate point as a flat value object of seven strings, with a copy,
 * a hash and value equality. Because every member is an immutable string, the copy constructor
 * gives a fully independent copy just by assigning references. Equals and GetHashCode use the same
 * seven members in the same order.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Values at an intermediate point, keyed by Code; only Leader is optional.
    /// Written from the members that BaseIntermediateSpecificationsPlugin describes and BaseIntermediateSpecificationsUnmanaged reads and writes.
    /// </summary>
    public class BaseIntermediateSpecifications : IDataTransportType, System.ICloneable, System.IEquatable<BaseIntermediateSpecifications>
    {
        /// <summary>
        /// Code and the five value strings start empty, whereas Leader starts null. Equals relies
        /// on the empty defaults when it calls Equals on these members directly.
        /// </summary>
        [Key]
        [Bound(10)]
        public string Code { get; set; } = string.Empty;

        [Bound(10)]
        public string Current { get; set; } = string.Empty;

        [Bound(10)]
        public string Total { get; set; } = string.Empty;

        [Bound(10)]
        public string ToGo { get; set; } = string.Empty;

        [Bound(10)]
        public string Last { get; set; } = string.Empty;

        [Bound(10)]
        public string Average { get; set; } = string.Empty;

        /// <summary>
        /// Leader has no default, so a default-built object holds null here.
        /// </summary>
        [Bound(40)]
        [Optional]
        public string Leader { get; set; }

        public BaseIntermediateSpecifications()
        {
        }

        public BaseIntermediateSpecifications(
            string Code,
            string Current,
            string Total,
            string ToGo,
            string Last,
            string Average,
            string Leader)
        {
            // Every argument is stored exactly as given, null included; this constructor checks
            // nothing.
            this.Code = Code;
            this.Current = Current;
            this.Total = Total;
            this.ToGo = ToGo;
            this.Last = Last;
            this.Average = Average;
            this.Leader = Leader;
        }

        public BaseIntermediateSpecifications(BaseIntermediateSpecifications other)
        {
            if (other is null)
            {
                // A null source leaves the new object with its defaults: empty strings and a null
                // Leader.
                return;
            }

            Code = other.Code;
            Current = other.Current;
            Total = other.Total;
            ToGo = other.ToGo;
            Last = other.Last;
            Average = other.Average;
            Leader = other.Leader;
        }

        public object Clone()
        {
            return new BaseIntermediateSpecifications(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Code);
            hashCode.Add(Current);
            hashCode.Add(Total);
            hashCode.Add(ToGo);
            hashCode.Add(Last);
            hashCode.Add(Average);
            // HashCode.Add accepts a null Leader, so an object without a leader still hashes.
            hashCode.Add(Leader);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseIntermediateSpecifications other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The strings compare ordinally and case-sensitively, so a Total of "10" against "10 "
            // is unequal. For Leader, object.Equals treats two nulls as equal, while null against
            // an empty string is unequal.
            return Code.Equals(other.Code)
                && Current.Equals(other.Current)
                && Total.Equals(other.Total)
                && ToGo.Equals(other.ToGo)
                && Last.Equals(other.Last)
                && Average.Equals(other.Average)
                && object.Equals(Leader, other.Leader);
        }

        public override bool Equals(object obj)
        {
            // An argument of another type becomes null through as, so the typed Equals returns
            // false.
            return Equals(obj as BaseIntermediateSpecifications);
        }

        public override string ToString()
        {
            return BaseIntermediateSpecificationsSupport.Instance.ToString(this);
        }
    }
}
