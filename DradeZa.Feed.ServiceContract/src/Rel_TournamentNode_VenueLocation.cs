/*
 * Links a tournament node to a venue location and carries the Source, StfTime and TimeCode header
 * values with the two ids. Construction, copying, Clone, equality and hashing follow the same
 * pattern: header values are rebuilt only by the copy constructor, and Equals and GetHashCode use
 * all five properties.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class Rel_TournamentNode_VenueLocation : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<Rel_TournamentNode_VenueLocation>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Unique identifier of the Tournament node
        /// </summary>
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        /// <summary>
        /// Unique identifier for the venue location
        /// </summary>
        [Key]
        [Bound(40)]
        public string VenueLocationId { get; set; } = string.Empty;

        /// <summary>
        /// Creates fresh header objects so that Equals can be called at once; both ids start as
        /// empty strings.
        /// </summary>
        public Rel_TournamentNode_VenueLocation()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();

        }

        /// <summary>
        /// Keeps the caller's references directly, so a header object changed later by the caller
        /// also changes here.
        /// </summary>
        public Rel_TournamentNode_VenueLocation(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string TournamentNodeId,
            string VenueLocationId)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.VenueLocationId = VenueLocationId;
        }

        public Rel_TournamentNode_VenueLocation(Rel_TournamentNode_VenueLocation other)
        {
            // With a null source the body returns early, so the header properties remain null
            // while both ids remain empty strings.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            this.VenueLocationId = other.VenueLocationId;
        }

        public object Clone()
        {
            // The copy constructor rebuilds the three header values, so changing them on the clone
            // leaves this instance untouched.
            return new Rel_TournamentNode_VenueLocation(this);
        }

        public override int GetHashCode()
        {
            // The same five properties as Equals feed the hash, in the same order; a null member
            // contributes 0, since the default comparer is used.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.TournamentNodeId);
            hashCode.Add(this.VenueLocationId);

            return hashCode.ToHashCode();
        }

        public bool Equals(Rel_TournamentNode_VenueLocation other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Stops at the first differing property; the ids use ordinal string comparison, so
            // "V1" and "v1" are different links.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.TournamentNodeId.Equals(other.TournamentNodeId)
            &&
                this.VenueLocationId.Equals(other.VenueLocationId);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Rel_TournamentNode_VenueLocation);
        }

        public override string ToString()
        {
            return Rel_TournamentNode_VenueLocationSupport.Instance.ToString(this);
        }
    }

}
