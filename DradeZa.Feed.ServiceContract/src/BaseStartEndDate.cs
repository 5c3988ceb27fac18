using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// A period: the start is required, the finish optional.
    /// Written from the members that BaseStartEndDatePlugin describes and BaseStartEndDateUnmanaged reads and writes.
    /// </summary>
    public class BaseStartEndDate : IDataTransportType, System.ICloneable, System.IEquatable<BaseStartEndDate>
    {
        public BaseDateTime Start { get; set; }

        [Optional]
        public BaseDateTime Finish { get; set; }

        public BaseStartEndDate()
        {
            Start = new BaseDateTime();
        }

        public BaseStartEndDate(
            BaseDateTime Start,
            BaseDateTime Finish)
        {
            this.Start = Start;
            this.Finish = Finish;
        }

        public BaseStartEndDate(BaseStartEndDate other)
        {
            if (other is null)
            {
                return;
            }

            Start = new BaseDateTime(other.Start);
            Finish = other.Finish == null ? null : new BaseDateTime(other.Finish);
        }

        public object Clone()
        {
            return new BaseStartEndDate(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// Every member takes part, as in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(Start);
            hashCode.Add(Finish);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseStartEndDate other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return object.Equals(Start, other.Start)
                && object.Equals(Finish, other.Finish);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseStartEndDate);
        }

        public override string ToString()
        {
            return BaseStartEndDateSupport.Instance.ToString(this);
        }
    }
}
