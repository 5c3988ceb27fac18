/*
 * Describes a record marker by a type id and a category id, together with an optional flag and an
 * integer order. Both ids carry the Key attribute, while Equals and GetHashCode use all four
 * members, not only the keys. Copying goes through the copy constructor, which Clone calls, and
 * the text form comes from the BaseRecordSupport singleton.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRecord
    /// </summary>
    public class BaseRecord : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRecord>
    {
        /// <summary>
        /// BaseRecord
        /// </summary>
        public BaseRecord()
        {
        }
        /// <summary>
        /// Values are assigned unchanged; IsEqualled may be null to leave the flag unset.
        /// </summary>
        public BaseRecord(System.String RecordTypeId,System.String RecordCategoryId,System.Nullable<bool> IsEqualled,int Order)
        {
            this.RecordTypeId = RecordTypeId;
            this.RecordCategoryId = RecordCategoryId;
            this.IsEqualled = IsEqualled;
            this.Order = Order;
        }

        public BaseRecord(DradeZa.Feed.ServiceContract.BaseRecord other)
        {
            // A null source gives a record with both ids empty, IsEqualled null and Order 0.
            if (other == null) return;
            this.RecordTypeId = other.RecordTypeId;
            this.RecordCategoryId = other.RecordCategoryId;
            this.IsEqualled = other.IsEqualled;
            this.Order = other.Order;
        }

        public object Clone()
        {
            return new DradeZa.Feed.ServiceContract.BaseRecord(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(RecordTypeId);
            hashCode.Add(RecordCategoryId);
            hashCode.Add(IsEqualled);
            // Order is hashed alongside the ids, matching Equals, which also requires the same
            // Order.
            hashCode.Add(Order);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRecord other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two records with the same ids but different Order values, for example 1 and 2, are
            // not equal. The ids are compared ordinally, and IsEqualled uses the static Equals so
            // that null matches only null.
            return RecordTypeId.Equals(other.RecordTypeId) &&
                RecordCategoryId.Equals(other.RecordCategoryId) &&
                Equals(IsEqualled, other.IsEqualled) &&
                Order.Equals(other.Order);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRecord);
        }

        /// <summary>
        /// property RecordTypeId
        /// </summary>
        [Bound(20)]
        [Key]
        public System.String RecordTypeId { get; set;} = string.Empty;

        /// <summary>
        /// property RecordCategoryId
        /// </summary>
        [Bound(40)]
        [Key]
        public System.String RecordCategoryId { get; set;} = string.Empty;

        /// <summary>
        /// property IsEqualled
        /// </summary>
        [Optional]
        public System.Nullable<bool> IsEqualled { get; set;}

        /// <summary>
        /// property Order
        /// </summary>
        public System.Int32 Order { get; set;}

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRecordSupport.Instance.ToString(this);
        }
    }
}
