using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// Position details of a cup entry: X and Y, a timestamp, three optional labels and a status.
    /// No member is a key.
    /// </summary>
    public class BaseCupInfo :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseCupInfo> /* optional - if you want equality, recommended */

    {

        public BaseCupInfo()
        {
            // TimeStamp starts as a default BaseDateTime rather than null, because Equals calls
            // TimeStamp.Equals directly.
            this.TimeStamp = new DradeZa.Feed.ServiceContract.BaseDateTime();
            this.Status = BaseCupInfoStatusKind.UNDEFINED;
        }

        // Properties:

        public int X { get; set; }

        public int Y { get; set; }

        public DradeZa.Feed.ServiceContract.BaseDateTime TimeStamp { get; set; }

        /// <summary>
        /// Optional strings may be null, meaning not set. When set, each holds at most 80
        /// characters.
        /// </summary>
        [Omg.Types.Optional]
        [Omg.Types.Bound(80)]
        public string Last { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(80)]
        public string Type { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(80)]
        public string TypeModifier { get; set; }

        public DradeZa.Feed.ServiceContract.BaseCupInfoStatusKind Status { get; set; }

        #region Constructors

        /**
         * <summary>Create a BaseCupInfo from parameters.</summary>
         * <param name="X">The initial value. </param>
         * <param name="Y">The initial value. </param>
         * <param name="TimeStamp">The initial value. </param>
         * <param name="Last">The initial value. </param>
         * <param name="Type">The initial value. </param>
         * <param name="TypeModifier">The initial value. </param>
         * <param name="Status">The initial value. </param>
         */
        public BaseCupInfo(
            int X,
            int Y,
            DradeZa.Feed.ServiceContract.BaseDateTime TimeStamp,
            string Last,
            string Type,
            string TypeModifier,
            DradeZa.Feed.ServiceContract.BaseCupInfoStatusKind Status)
        {

            this.X = X;
            this.Y = Y;
            this.TimeStamp = TimeStamp;
            this.Last = Last;
            this.Type = Type;
            this.TypeModifier = TypeModifier;
            this.Status = Status;
        }

        /**
         * <summary>Create a BaseCupInfo from an existing object.</summary>
         */
        public BaseCupInfo(BaseCupInfo other)
        {
            if (other is null)
            {
                return;
            }

            this.X = other.X;
            this.Y = other.Y;
            // TimeStamp is deep-copied. A null source TimeStamp yields a default BaseDateTime
            // (empty DateTime, all flags false), because that copy constructor returns early on
            // null.
            TimeStamp = new BaseDateTime(other.TimeStamp);
            this.Last = other.Last;
            this.Type = other.Type;
            this.TypeModifier = other.TypeModifier;
            this.Status = other.Status;
        }

        /**
         * <summary>Create a copy of a BaseCupInfo.</summary>
         */
        public object Clone()
        {
            return new BaseCupInfo(this);
        }

        #endregion

        // -- Hashing & Equals: --------------------------------------------

        /**
         * <summary>Returns a hashcode for this instance.</summary>
         * <return>hashcode for this instance.</return>
         */
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.X);
            hashCode.Add(this.Y);
            // TimeStamp is hashed by its own GetHashCode, which covers all its fields, so equal
            // timestamps in different objects hash alike.
            hashCode.Add(this.TimeStamp);
            hashCode.Add(this.Last);
            hashCode.Add(this.Type);
            hashCode.Add(this.TypeModifier);
            hashCode.Add(this.Status);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseCupInfo other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // TimeStamp uses instance Equals and must not be null. The optional strings go through
            // object.Equals, where two nulls match and null never equals an empty string.
            return
                this.X.Equals(other.X) &&
               this.Y.Equals(other.Y) &&
               this.TimeStamp.Equals(other.TimeStamp) &&
               object.Equals(this.Last, other.Last) &&
               object.Equals(this.Type, other.Type) &&
               object.Equals(this.TypeModifier, other.TypeModifier) &&
               this.Status.Equals(other.Status);
        }

        /// <summary>
        /// Any object that is not a BaseCupInfo, and null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
            => this.Equals(obj as BaseCupInfo);

        public override string ToString()
            => BaseCupInfoSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
