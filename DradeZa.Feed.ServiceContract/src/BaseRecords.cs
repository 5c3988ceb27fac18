/*
 * Pairs a record type id and a performance string with two required flags. Unlike the record
 * marker, the flags here are plain bools, so they are always true or false and default to false.
 * Clone uses the copy constructor, Equals and GetHashCode cover all four members, and the
 * BaseRecordsSupport singleton supplies the text form.
 */
using System;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseRecords
    /// </summary>
    public class BaseRecords : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRecords>
    {
        /// <summary>
        /// BaseRecords
        /// </summary>
        public BaseRecords()
        {
        }
        /// <summary>
        /// The flags cannot be left unset here, because the bool parameters are not nullable.
        /// </summary>
        public BaseRecords(System.String RecordTypeId,System.String Performance,bool IsBroken,bool IsEqualled)
        {
            this.RecordTypeId = RecordTypeId;
            this.Performance = Performance;
            this.IsBroken = IsBroken;
            this.IsEqualled = IsEqualled;
        }

        public BaseRecords(DradeZa.Feed.ServiceContract.BaseRecords other)
        {
            // A null source yields empty strings and both flags false.
            if (other == null) return;
            this.RecordTypeId = other.RecordTypeId;
            this.Performance = other.Performance;
            this.IsBroken = other.IsBroken;
            this.IsEqualled = other.IsEqualled;
        }

        public object Clone()
        {
            return new DradeZa.Feed.ServiceContract.BaseRecords(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // All four members feed the hash, in the same order that Equals compares them.
            hashCode.Add(RecordTypeId);
            hashCode.Add(Performance);
            hashCode.Add(IsBroken);
            hashCode.Add(IsEqualled);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseRecords other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both strings are compared ordinally and the flags must match exactly, so the same
            // record and performance with IsBroken true versus false are different values.
            return RecordTypeId.Equals(other.RecordTypeId) &&
                Performance.Equals(other.Performance) &&
                IsBroken.Equals(other.IsBroken) &&
                IsEqualled.Equals(other.IsEqualled);
        }

        public override bool Equals(object obj)
        {
            // Any object of another type becomes null and compares unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseRecords);
        }

        /// <summary>
        /// property RecordTypeId
        /// </summary>
        [Bound(20)]
        public System.String RecordTypeId { get; set;} = string.Empty;

        /// <summary>
        /// property Performance
        /// </summary>
        [Bound(20)]
        public System.String Performance { get; set;} = string.Empty;

        /// <summary>
        /// property IsBroken
        /// </summary>
        public System.Boolean IsBroken { get; set;}

        /// <summary>
        /// property IsEqualled
        /// </summary>
        public System.Boolean IsEqualled { get; set;}

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            return DradeZa.Feed.ServiceContract.BaseRecordsSupport.Instance.ToString(this);
        }
    }
}
