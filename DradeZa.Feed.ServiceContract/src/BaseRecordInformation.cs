/*
 * Groups seven optional yes-or-no markers about a record, each of which can be true, false or
 * unset. All members are nullable bools, so a default instance has every marker unset. The copy
 * constructor copies each value, and Clone builds on it. Equals and GetHashCode walk the same
 * seven members in the same order, and the BaseRecordInformationSupport singleton supplies the
 * text form.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRecordInformation
    /// </summary>
    public class BaseRecordInformation : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRecordInformation>
    {
        /// <summary>
        /// BaseRecordInformation
        /// </summary>
        public BaseRecordInformation()
        {
        }
        /// <summary>
        /// Every argument may be null, so a caller can set only the markers it knows about and pass
        /// null for the rest.
        /// </summary>
        public BaseRecordInformation(System.Nullable<bool> IsShared,System.Nullable<bool> IsEstablished,System.Nullable<bool> IsEqualled,System.Nullable<bool> IsUnconfirmed,System.Nullable<bool> IsHistorical,System.Nullable<bool> IsCurrent,System.Nullable<bool> IsReinstated)
        {
            this.IsShared = IsShared;
            this.IsEstablished = IsEstablished;
            this.IsEqualled = IsEqualled;
            this.IsUnconfirmed = IsUnconfirmed;
            this.IsHistorical = IsHistorical;
            this.IsCurrent = IsCurrent;
            this.IsReinstated = IsReinstated;
        }

        public BaseRecordInformation(DradeZa.Feed.ServiceContract.BaseRecordInformation other)
        {
            // A null source leaves all seven markers null, the same state as the parameterless
            // constructor.
            if (other == null) return;
            this.IsShared = other.IsShared;
            this.IsEstablished = other.IsEstablished;
            this.IsEqualled = other.IsEqualled;
            this.IsUnconfirmed = other.IsUnconfirmed;
            this.IsHistorical = other.IsHistorical;
            this.IsCurrent = other.IsCurrent;
            this.IsReinstated = other.IsReinstated;
        }

        public object Clone()
        {
            // Nullable bools are plain values, so the clone shares no state with this instance.
            return new DradeZa.Feed.ServiceContract.BaseRecordInformation(this);
        }

        public override int GetHashCode()
        {
            // Each marker adds to the hash in declaration order; an unset marker and a false one
            // contribute the same value, which is only a collision.
            var hashCode = new HashCode();
            hashCode.Add(IsShared);
            hashCode.Add(IsEstablished);
            hashCode.Add(IsEqualled);
            hashCode.Add(IsUnconfirmed);
            hashCode.Add(IsHistorical);
            hashCode.Add(IsCurrent);
            hashCode.Add(IsReinstated);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRecordInformation other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Each comparison is three-way: two unset markers match, but null against false does
            // not. Two freshly built default instances are therefore equal, while one with
            // IsCurrent set to false differs from a default one.
            return Equals(IsShared, other.IsShared) &&
                Equals(IsEstablished, other.IsEstablished) &&
                Equals(IsEqualled, other.IsEqualled) &&
                Equals(IsUnconfirmed, other.IsUnconfirmed) &&
                Equals(IsHistorical, other.IsHistorical) &&
                Equals(IsCurrent, other.IsCurrent) &&
                Equals(IsReinstated, other.IsReinstated);
        }

        public override bool Equals(object obj)
        {
            // A non-BaseRecordInformation argument becomes null and yields false.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRecordInformation);
        }

        /// <summary>
        /// property IsShared
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsShared { get; set;}

        /// <summary>
        /// property IsEstablished
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsEstablished { get; set;}

        /// <summary>
        /// property IsEqualled
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsEqualled { get; set;}

        /// <summary>
        /// property IsUnconfirmed
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsUnconfirmed { get; set;}

        /// <summary>
        /// property IsHistorical
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsHistorical { get; set;}

        /// <summary>
        /// property IsCurrent
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsCurrent { get; set;}

        /// <summary>
        /// property IsReinstated
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsReinstated { get; set;}

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRecordInformationSupport.Instance.ToString(this);
        }
    }
}
