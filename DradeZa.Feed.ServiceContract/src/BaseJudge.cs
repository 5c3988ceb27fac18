/*
 * Holds one judge's mark as a value object for the data message bus, with a deep copy, value
 * equality and a hash. Position and Code together form the key, Value and IsDiscarded carry the
 * mark, and Details holds further extension entries. The copy constructor, GetHashCode and Equals
 * each cover all five members.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// One judge's mark, keyed by Position and Code, and whether the mark is discarded.
    /// Written from the members that BaseJudgePlugin describes and BaseJudgeUnmanaged reads and writes.
    /// </summary>
    public class BaseJudge : IDataTransportType, System.ICloneable, System.IEquatable<BaseJudge>
    {
        [Key]
        [Bound(10)]
        public string Position { get; set; } = string.Empty;

        /// <summary>
        /// As a second Key member, Code identifies a mark together with Position, so the same
        /// Position with another Code is a different key.
        /// </summary>
        [Key]
        [Bound(10)]
        public string Code { get; set; } = string.Empty;

        [Bound(10)]
        public string Value { get; set; } = string.Empty;

        public bool IsDiscarded { get; set; }

        public Omg.Types.ISequence<BaseExtension> Details { get; }

        public BaseJudge()
        {
            // Details starts empty and non-null, as Count and SequenceEqual below require.
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        public BaseJudge(
            string Position,
            string Code,
            string Value,
            bool IsDiscarded,
            Omg.Types.ISequence<BaseExtension> Details)
        {
            this.Position = Position;
            this.Code = Code;
            this.Value = Value;
            this.IsDiscarded = IsDiscarded;
            this.Details = Details;
        }

        public BaseJudge(BaseJudge other)
        {
            if (other is null)
            {
                return;
            }

            Position = other.Position;
            Code = other.Code;
            Value = other.Value;
            IsDiscarded = other.IsDiscarded;
            // Details entries are rebuilt through BaseExtension's copy constructor, so the clone
            // and the source hold different entry objects.
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseJudge(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Position);
            hashCode.Add(Code);
            hashCode.Add(Value);
            hashCode.Add(IsDiscarded);
            // For example, two judges that differ only in the content of one of three details hash
            // alike but are unequal.
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseJudge other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Value is compared as a string, so marks of "9.5" and "9.50" are unequal.
            return Position.Equals(other.Position)
                && Code.Equals(other.Code)
                && Value.Equals(other.Value)
                && IsDiscarded.Equals(other.IsDiscarded)
                && Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseJudge);
        }

        public override string ToString()
        {
            return BaseJudgeSupport.Instance.ToString(this);
        }
    }
}
