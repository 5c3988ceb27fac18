/*
 * Links a venue location to a parent venue location, so a chain of these records can describe
 * nested venues, and carries the usual Source, StfTime and TimeCode header values. The default
 * constructor makes empty header objects, the copy constructor and Clone rebuild them, and Equals
 * and GetHashCode use all five properties.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class Rel_VenueLocation_VenueLocation : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<Rel_VenueLocation_VenueLocation>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Unique identifier for the venue location
        /// </summary>
        [Key]
        [Bound(40)]
        public string VenueLocationId { get; set; } = string.Empty;

        /// <summary>
        /// Marked [Key] like VenueLocationId; both ids count in equality and in the hash.
        /// </summary>
        [Key]
        [Bound(40)]
        public string ParentVenueLocationId { get; set; } = string.Empty;

        /// <summary>
        /// Header objects are created here so that Equals, which calls their Equals directly, can
        /// run on a default instance.
        /// </summary>
        public Rel_VenueLocation_VenueLocation()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();

        }

        /// <summary>
        /// The arguments are stored as given, so null header objects or null ids stay null here.
        /// </summary>
        public Rel_VenueLocation_VenueLocation(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string VenueLocationId,
            string ParentVenueLocationId)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.VenueLocationId = VenueLocationId;
            this.ParentVenueLocationId = ParentVenueLocationId;
        }

        public Rel_VenueLocation_VenueLocation(Rel_VenueLocation_VenueLocation other)
        {
            // A null source skips every assignment, leaving the header values null and both ids
            // empty.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.VenueLocationId = other.VenueLocationId;
            this.ParentVenueLocationId = other.ParentVenueLocationId;
        }

        public object Clone()
        {
            // The copy constructor rebuilds the three header values; the two id strings are
            // shared, as strings are immutable.
            return new Rel_VenueLocation_VenueLocation(this);
        }

        public override int GetHashCode()
        {
            // Uses the same properties as Equals, so two equal links always produce the same hash;
            // null members add 0.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.VenueLocationId);
            hashCode.Add(this.ParentVenueLocationId);

            return hashCode.ToHashCode();
        }

        public bool Equals(Rel_VenueLocation_VenueLocation other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Header values go through their own Equals; the ids compare ordinally, so equal text
            // with different case does not match.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.VenueLocationId.Equals(other.VenueLocationId)
            &&
                this.ParentVenueLocationId.Equals(other.ParentVenueLocationId);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Rel_VenueLocation_VenueLocation);
        }

        public override string ToString()
        {
            return Rel_VenueLocation_VenueLocationSupport.Instance.ToString(this);
        }
    }

}
