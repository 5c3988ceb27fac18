/*
 * Carries one statistic value as a transport type: a required bounded Value, optional Average and
 * CumValue strings, a BaseRank for each of the three, and a sequence of BaseExtension details.
 * BaseStat holds up to five of these and deep-copies, hashes and compares them through the members
 * here. Copying, hashing and equality follow the same member order, and ToString goes through
 * BaseStatItemSupport.Instance.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// One statistic value with its optional average, cumulative value and ranks.
    /// Written from the members that BaseStatItemPlugin describes and BaseStatItemUnmanaged reads and writes.
    /// </summary>
    public class BaseStatItem : IDataTransportType, System.ICloneable, System.IEquatable<BaseStatItem>
    {
        /// <summary>
        /// Value starts empty and is compared with Value.Equals. Average and CumValue start null
        /// and go through object.Equals, which accepts null on either side.
        /// </summary>
        [Bound(10)]
        public string Value { get; set; } = string.Empty;

        [Optional]
        public BaseRank ValueRank { get; set; }

        [Bound(10)]
        [Optional]
        public string Average { get; set; }

        [Optional]
        public BaseRank AverageRank { get; set; }

        [Bound(10)]
        [Optional]
        public string CumValue { get; set; }

        [Optional]
        public BaseRank CumRank { get; set; }

        public Omg.Types.ISequence<BaseExtension> Details { get; }

        public BaseStatItem()
        {
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        public BaseStatItem(
            string Value,
            BaseRank ValueRank,
            string Average,
            BaseRank AverageRank,
            string CumValue,
            BaseRank CumRank,
            Omg.Types.ISequence<BaseExtension> Details)
        {
            this.Value = Value;
            this.ValueRank = ValueRank;
            this.Average = Average;
            this.AverageRank = AverageRank;
            this.CumValue = CumValue;
            this.CumRank = CumRank;
            this.Details = Details;
        }

        public BaseStatItem(BaseStatItem other)
        {
            if (other is null)
            {
                return;
            }

            Value = other.Value;
            // Each rank is copied only when present, through the BaseRank copy constructor; the
            // three strings are shared.
            ValueRank = other.ValueRank == null ? null : new BaseRank(other.ValueRank);
            Average = other.Average;
            AverageRank = other.AverageRank == null ? null : new BaseRank(other.AverageRank);
            CumValue = other.CumValue;
            CumRank = other.CumRank == null ? null : new BaseRank(other.CumRank);
            // Details is rebuilt with a copy of every extension, in the original order.
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseStatItem(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Value);
            hashCode.Add(ValueRank);
            hashCode.Add(Average);
            hashCode.Add(AverageRank);
            hashCode.Add(CumValue);
            hashCode.Add(CumRank);
            // Only the sequence length is added. Items whose Details hold 0 and 2 extensions hash
            // apart, while two items holding 1 each may collide and are then separated by Equals.
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseStatItem other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // A null ValueRank on one side and a present one on the other makes object.Equals
            // false, so whether a rank is present counts as part of the value.
            return Value.Equals(other.Value)
                && object.Equals(ValueRank, other.ValueRank)
                && object.Equals(Average, other.Average)
                && object.Equals(AverageRank, other.AverageRank)
                && object.Equals(CumValue, other.CumValue)
                && object.Equals(CumRank, other.CumRank)
                && Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseStatItem);
        }

        public override string ToString()
        {
            return BaseStatItemSupport.Instance.ToString(this);
        }
    }
}
