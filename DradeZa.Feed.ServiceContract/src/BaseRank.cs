/*
 * Carries a rank as text with an integer order and two optional flags, as a transportable value.
 * The copy constructor builds a field-by-field copy, and Clone simply calls it. Equals and
 * GetHashCode cover the same four members, so equal ranks hash alike. Display text comes from the
 * BaseRankSupport singleton.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRank
    /// </summary>
    public class BaseRank : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRank>
    {
        /// <summary>
        /// BaseRank
        /// </summary>
        public BaseRank()
        {
        }
        /// <summary>
        /// Either flag may be passed as null to leave it unset; nothing is validated here.
        /// </summary>
        public BaseRank(System.String Rank,int RankOrder,System.Nullable<bool> IsEqual,System.Nullable<bool> IsPhoto)
        {
            this.Rank = Rank;
            this.RankOrder = RankOrder;
            this.IsEqual = IsEqual;
            this.IsPhoto = IsPhoto;
        }

        public BaseRank(DradeZa.Feed.ServiceContract.BaseRank other)
        {
            // With a null source the new rank keeps Rank empty, RankOrder 0 and both flags null.
            if (other == null) return;
            this.Rank = other.Rank;
            this.RankOrder = other.RankOrder;
            this.IsEqual = other.IsEqual;
            this.IsPhoto = other.IsPhoto;
        }

        public object Clone()
        {
            return new DradeZa.Feed.ServiceContract.BaseRank(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(Rank);
            hashCode.Add(RankOrder);
            // A null flag and a false flag feed the same value into the hash, which only causes a
            // collision; Equals still tells them apart.
            hashCode.Add(IsEqual);
            hashCode.Add(IsPhoto);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRank other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The nullable flags go through the static object.Equals, so two unset flags match,
            // but IsEqual null on one side and false on the other makes the ranks unequal.
            return Rank.Equals(other.Rank) &&
                RankOrder.Equals(other.RankOrder) &&
                Equals(IsEqual, other.IsEqual) &&
                Equals(IsPhoto, other.IsPhoto);
        }

        public override bool Equals(object obj)
        {
            // Objects of any other type fail the as cast and compare unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRank);
        }

        /// <summary>
        /// property Rank
        /// </summary>
        [Bound(10)]
        public System.String Rank { get; set;} = string.Empty;

        /// <summary>
        /// property RankOrder
        /// </summary>
        public System.Int32 RankOrder { get; set;}

        /// <summary>
        /// property IsEqual
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsEqual { get; set;}

        /// <summary>
        /// property IsPhoto
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsPhoto { get; set;}

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRankSupport.Instance.ToString(this);
        }
    }
}
