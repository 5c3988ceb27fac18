/*
 * Holds one participant's statistic as a transport value: two string keys, five optional
 * BaseStatItem parts, a ranked flag and a sequence of BaseExtension details. There are three
 * constructors: one for an empty value, one that keeps the references it is given, and a deep copy
 * that Clone reuses. GetHashCode and Equals walk the same members in the same order. Sequences are
 * counted for the hash but compared element by element for equality, so equal values always hash
 * alike, and ToString hands the value to BaseStatSupport.Instance.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A statistic of a participant, keyed by ParticipantId and AlternateKey; the items are optional.
    /// Written from the members that BaseStatPlugin describes and BaseStatUnmanaged reads and writes.
    /// </summary>
    public class BaseStat : IDataTransportType, System.ICloneable, System.IEquatable<BaseStat>
    {
        /// <summary>
        /// The two [Key] members together identify the statistic. Both start as empty strings, so a
        /// value made by the default constructor can be compared and hashed without a null key.
        /// </summary>
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        [Key]
        [Bound(20)]
        public string AlternateKey { get; set; } = string.Empty;

        /// <summary>
        /// The five items are [Optional] and stay null until set; the copy constructor, GetHashCode
        /// and Equals all accept null for them.
        /// </summary>
        [Optional]
        public BaseStatItem Stat { get; set; }

        [Optional]
        public BaseStatItem Attempt { get; set; }

        [Optional]
        public BaseStatItem Plus { get; set; }

        [Optional]
        public BaseStatItem Minus { get; set; }

        [Optional]
        public BaseStatItem Percentage { get; set; }

        public bool IsRanked { get; set; }

        public Omg.Types.ISequence<BaseExtension> Details { get; }

        public BaseStat()
        {
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        /// <summary>
        /// Stores every argument as given, so the item objects and the Details sequence are shared
        /// with the caller, and later changes to them show up here.
        /// </summary>
        public BaseStat(
            string ParticipantId,
            string AlternateKey,
            BaseStatItem Stat,
            BaseStatItem Attempt,
            BaseStatItem Plus,
            BaseStatItem Minus,
            BaseStatItem Percentage,
            bool IsRanked,
            Omg.Types.ISequence<BaseExtension> Details)
        {
            this.ParticipantId = ParticipantId;
            this.AlternateKey = AlternateKey;
            this.Stat = Stat;
            this.Attempt = Attempt;
            this.Plus = Plus;
            this.Minus = Minus;
            this.Percentage = Percentage;
            this.IsRanked = IsRanked;
            this.Details = Details;
        }

        public BaseStat(BaseStat other)
        {
            // A null source returns before any copy, leaving the keys empty, the items null and
            // IsRanked false.
            if (other is null)
            {
                return;
            }

            ParticipantId = other.ParticipantId;
            AlternateKey = other.AlternateKey;
            // Each present item gets its own copy through the BaseStatItem copy constructor, so
            // editing the clone never touches the source; the key strings are shared because
            // strings are immutable.
            Stat = other.Stat == null ? null : new BaseStatItem(other.Stat);
            Attempt = other.Attempt == null ? null : new BaseStatItem(other.Attempt);
            Plus = other.Plus == null ? null : new BaseStatItem(other.Plus);
            Minus = other.Minus == null ? null : new BaseStatItem(other.Minus);
            Percentage = other.Percentage == null ? null : new BaseStatItem(other.Percentage);
            IsRanked = other.IsRanked;
            // Details is rebuilt from copies of each extension in the same order, which matters
            // because Equals compares sequences position by position.
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseStat(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(ParticipantId);
            hashCode.Add(AlternateKey);
            hashCode.Add(Stat);
            hashCode.Add(Attempt);
            hashCode.Add(Plus);
            hashCode.Add(Minus);
            hashCode.Add(Percentage);
            hashCode.Add(IsRanked);
            // For example, two stats with one detail each hash alike even when the details differ,
            // and Equals then tells them apart.
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseStat other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals is ordinal here, and object.Equals treats two null items as equal and
            // otherwise calls the item's own Equals.
            return ParticipantId.Equals(other.ParticipantId)
                && AlternateKey.Equals(other.AlternateKey)
                && object.Equals(Stat, other.Stat)
                && object.Equals(Attempt, other.Attempt)
                && object.Equals(Plus, other.Plus)
                && object.Equals(Minus, other.Minus)
                && object.Equals(Percentage, other.Percentage)
                && IsRanked.Equals(other.IsRanked)
                && Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseStat);
        }

        public override string ToString()
        {
            return BaseStatSupport.Instance.ToString(this);
        }
    }
}
