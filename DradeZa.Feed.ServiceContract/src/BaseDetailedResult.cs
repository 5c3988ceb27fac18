using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// Detailed result for one participant, keyed on ParticipantId. It holds start data, a result
    /// and extension details.
    /// </summary>
    public class BaseDetailedResult :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseDetailedResult> /* optional - if you want equality, recommended */

    {

        public BaseDetailedResult()
        {
            // Start and Result begin as default instances, not null, because Equals calls their
            // Equals directly.
            this.ParticipantType = BaseDetailedResultParticipantTypeKind.UNDEFINED;
            this.Start = new DradeZa.Feed.ServiceContract.BaseStart();
            this.Result = new DradeZa.Feed.ServiceContract.BaseResult();
            this.Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>();
        }

        // Properties:

        // This member is an @Key and represented the current ParticipantId.
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public DradeZa.Feed.ServiceContract.BaseDetailedResultParticipantTypeKind ParticipantType { get; set; }

        public DradeZa.Feed.ServiceContract.BaseStart Start { get; set; }

        public DradeZa.Feed.ServiceContract.BaseResult Result { get; set; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        #region Constructors

        /**
         * <summary>Create a BaseDetailedResult from parameters.</summary>
         * <param name="ParticipantId">The initial value. </param>
         * <param name="ParticipantType">The initial value. </param>
         * <param name="Start">The initial value. </param>
         * <param name="Result">The initial value. </param>
         * <param name="Details">The initial value. </param>
         */
        public BaseDetailedResult(
            string ParticipantId,
            DradeZa.Feed.ServiceContract.BaseDetailedResultParticipantTypeKind ParticipantType,
            DradeZa.Feed.ServiceContract.BaseStart Start,
            DradeZa.Feed.ServiceContract.BaseResult Result,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {

            this.ParticipantId = ParticipantId;
            this.ParticipantType = ParticipantType;
            this.Start = Start;
            // Start, Result and Details are stored by reference and shared with the caller.
            this.Result = Result;
            this.Details = Details;
        }

        /**
         * <summary>Create a BaseDetailedResult from an existing object.</summary>
         */
        public BaseDetailedResult(BaseDetailedResult other)
        {
            if (other is null)
            {
                return;
            }

            this.ParticipantId = other.ParticipantId;
            this.ParticipantType = other.ParticipantType;
            // Start and Result are always deep-copied into new instances, unlike the optional
            // results in other records, which stay null when absent.
            Start = new BaseStart(other.Start);
            Result = new BaseResult(other.Result);
            // Each extension is copied, so the two records share no BaseExtension instances.
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /**
         * <summary>Create a copy of a BaseDetailedResult.</summary>
         */
        public object Clone()
        {
            return new BaseDetailedResult(this);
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
            hashCode.Add(this.ParticipantType);
            hashCode.Add(this.Start);
            hashCode.Add(this.Result);
            // Only the length of Details is hashed. Equal sequences have equal lengths, so the
            // hash stays consistent with Equals.
            hashCode.Add(this.Details.Count);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseDetailedResult other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Start and Result use their own Equals and must be non-null on this side. Details
            // must match element by element, in the same order.
            return
                this.ParticipantId.Equals(other.ParticipantId) &&
               this.ParticipantType.Equals(other.ParticipantType) &&
               this.Start.Equals(other.Start) &&
               this.Result.Equals(other.Result) &&
               this.Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
            => this.Equals(obj as BaseDetailedResult);

        public override string ToString()
            => BaseDetailedResultSupport.Instance.ToString(this);

    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
