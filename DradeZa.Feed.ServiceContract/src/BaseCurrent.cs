using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// State of the current competitor, keyed on ParticipantId. It holds the team, the kind, values
    /// to beat, performances and an optional result.
    /// </summary>
    public class BaseCurrent :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseCurrent> /* optional - if you want equality, recommended */

    {

        public BaseCurrent()
        {
            this.Type = BaseCurrentTypeKind.UNDEFINED;
            this.ToBeats = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCodeValue>();
            this.Performances = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCodeValue>();
        }

        // Properties:

        // This member is an @Key and represented the current ParticipantId.
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Required but not a key. It starts empty rather than null and holds at most 40
        /// characters.
        /// </summary>
        [Omg.Types.Bound(40)]
        public string TeamId { get; set; } = string.Empty;

        public DradeZa.Feed.ServiceContract.BaseCurrentTypeKind Type { get; set; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCodeValue> ToBeats { get; }

        /// <summary>
        /// Optional strings may be null, meaning not set. Advantage is bounded to 10 characters and
        /// Status to 16.
        /// </summary>
        [Omg.Types.Optional]
        [Omg.Types.Bound(10)]
        public string Advantage { get; set; }

        [Omg.Types.Optional]
        [Omg.Types.Bound(16)]
        public string Status { get; set; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCodeValue> Performances { get; }

        /// <summary>
        /// Null means no result is present.
        /// </summary>
        [Omg.Types.Optional]
        public DradeZa.Feed.ServiceContract.BaseResult Result { get; set; } = null;

        #region Constructors

        /**
         * <summary>Create a BaseCurrent from parameters.</summary>
         * <param name="ParticipantId">The initial value. </param>
         * <param name="TeamId">The initial value. </param>
         * <param name="Type">The initial value. </param>
         * <param name="ToBeats">The initial value. </param>
         * <param name="Advantage">The initial value. </param>
         * <param name="Status">The initial value. </param>
         * <param name="Performances">The initial value. </param>
         * <param name="Result">The initial value. </param>
         */
        public BaseCurrent(
            string ParticipantId,
            string TeamId,
            DradeZa.Feed.ServiceContract.BaseCurrentTypeKind Type,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCodeValue> ToBeats,
            string Advantage,
            string Status,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCodeValue> Performances,
            DradeZa.Feed.ServiceContract.BaseResult Result)
        {

            this.ParticipantId = ParticipantId;
            this.TeamId = TeamId;
            this.Type = Type;
            // The sequences are stored by reference, so the record shares them with the caller.
            this.ToBeats = ToBeats;
            this.Advantage = Advantage;
            this.Status = Status;
            this.Performances = Performances;
            this.Result = Result;
        }

        /**
         * <summary>Create a BaseCurrent from an existing object.</summary>
         */
        public BaseCurrent(BaseCurrent other)
        {
            if (other is null)
            {
                return;
            }

            this.ParticipantId = other.ParticipantId;
            this.TeamId = other.TeamId;
            this.Type = other.Type;
            // Each code value is copied, so the new sequences share no elements with the source.
            ToBeats = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCodeValue>(other.ToBeats.Select(element => new BaseCodeValue(element)));
            this.Advantage = other.Advantage;
            this.Status = other.Status;
            Performances = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCodeValue>(other.Performances.Select(element => new BaseCodeValue(element)));
            // Result is optional. A null source leaves Result null in the copy instead of creating
            // an empty BaseResult.
            if (other.Result != null)
            {
                this.Result = new BaseResult(other.Result);
            }
        }

        /**
         * <summary>Create a copy of a BaseCurrent.</summary>
         */
        public object Clone()
        {
            return new BaseCurrent(this);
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
            hashCode.Add(this.ParticipantId);
            hashCode.Add(this.TeamId);
            hashCode.Add(this.Type);
            // Sequences contribute only their lengths. This keeps the hash consistent with the
            // element-wise comparison in Equals.
            hashCode.Add(this.ToBeats.Count);
            hashCode.Add(this.Advantage);
            hashCode.Add(this.Status);
            hashCode.Add(this.Performances.Count);
            hashCode.Add(this.Result);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseCurrent other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // ParticipantId and TeamId use instance Equals and must not be null. Advantage, Status
            // and Result go through object.Equals, which treats two nulls as equal.
            return
                this.ParticipantId.Equals(other.ParticipantId) &&
               this.TeamId.Equals(other.TeamId) &&
               this.Type.Equals(other.Type) &&
               this.ToBeats.SequenceEqual(other.ToBeats) &&
               object.Equals(this.Advantage, other.Advantage) &&
               object.Equals(this.Status, other.Status) &&
               this.Performances.SequenceEqual(other.Performances) &&
               object.Equals(this.Result, other.Result);
        }

        public override bool Equals(object obj)
            => this.Equals(obj as BaseCurrent);

        public override string ToString()
            => BaseCurrentSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
