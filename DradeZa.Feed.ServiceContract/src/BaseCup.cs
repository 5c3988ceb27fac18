using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.ServiceContract
{

    /// <summary>
    /// Cup standing for one participant, keyed on ParticipantId. Results and Details are get-only
    /// references, but their contents can still change.
    /// </summary>
    public class BaseCup :
        IDataTransportType,
        System.ICloneable /* optional - if you want to be able to make copies, recommended */,
        System.IEquatable<BaseCup> /* optional - if you want equality, recommended */

    {

        public BaseCup()
        {
            // The sequences are get-only, so every constructor must set them. The parameterless
            // one starts both empty.
            this.Results = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseResult>();
            this.Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>();
        }

        // Properties:

        // This member is an @Key and represented the current ParticipantId.
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseResult> Results { get; }

        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        #region Constructors

        /**
         * <summary>Create a BaseCup from parameters.</summary>
         * <param name="ParticipantId">The initial value. </param>
         * <param name="Results">The initial value. </param>
         * <param name="Details">The initial value. </param>
         */
        public BaseCup(
            string ParticipantId,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseResult> Results,
            Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {

            this.ParticipantId = ParticipantId;
            // Stores the caller's sequences by reference, so later changes to them show in this
            // record.
            this.Results = Results;
            this.Details = Details;
        }

        /**
         * <summary>Create a BaseCup from an existing object.</summary>
         */
        public BaseCup(BaseCup other)
        {
            if (other is null)
            {
                return;
            }

            this.ParticipantId = other.ParticipantId;
            // Each element is copied through its copy constructor, so the clone shares no result
            // or extension with the source.
            Results = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseResult>(other.Results.Select(element => new BaseResult(element)));
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /**
         * <summary>Create a copy of a BaseCup.</summary>
         */
        public object Clone()
        {
            return new BaseCup(this);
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
            // Only the sequence lengths are hashed. Equal records always have equal counts, which
            // keeps the hash consistent with Equals. Records that differ only in element content
            // collide, and Equals tells them apart.
            hashCode.Add(this.Results.Count);
            hashCode.Add(this.Details.Count);
            return hashCode.ToHashCode();
        }

        /**
         * <summary>Check if the other object is the same as this instance.</summary>
         * <return><c>true</c> if the other object is the same as this instance.</return>
         */
        public bool Equals(BaseCup other)
        {
            if (other is null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // ParticipantId is compared with its own Equals, so it must not be null here. The
            // sequences are compared element by element, in order.
            return
                this.ParticipantId.Equals(other.ParticipantId) &&
               this.Results.SequenceEqual(other.Results) &&
               this.Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
            => this.Equals(obj as BaseCup);

        public override string ToString()
            => BaseCupSupport.Instance.ToString(this);



    }

} // namespace DradeZa.Feed.ServiceContract

/******************* End of file *******************/
