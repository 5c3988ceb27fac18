/*
 * Describes a sport by its id, a formatted name and the id of its governing organization, with the
 * Source, StfTime and TimeCode header values. The default constructor creates the nested objects,
 * the copy constructor and Clone rebuild them including the name, and Equals and GetHashCode cover
 * all six properties.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class Sport : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<Sport>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Unique identifier of the Sport.
        /// </summary>
        [Key]
        [Bound(10)]
        public string SportId { get; set; } = string.Empty;

        /// <summary>
        /// A nested object compared through its own Equals, so it must be set on an instance before
        /// Equals is called.
        /// </summary>
        public BaseFormattedName Name { get; set; }

        /// <summary>
        /// Identifies the Organization that governs the Competitions for the Sport.
        /// </summary>
        [Bound(40)]
        public string OrganizationId { get; set; } = string.Empty;

        /// <summary>
        /// Name is created here along with the header objects, so a default sport can be compared
        /// and hashed at once.
        /// </summary>
        public Sport()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Name = new BaseFormattedName();

        }

        /// <summary>
        /// Assigns each argument directly, so the Name object and header objects stay shared with
        /// the caller.
        /// </summary>
        public Sport(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string SportId,
            BaseFormattedName Name,
            string OrganizationId)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.SportId = SportId;
            this.Name = Name;
            this.OrganizationId = OrganizationId;
        }

        public Sport(Sport other)
        {
            // On null nothing is assigned, so Name and the header values remain null and the two
            // ids remain empty.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.SportId = other.SportId;
            // Rebuilt through the BaseFormattedName copy constructor, so renaming the copy does
            // not touch the source sport.
            this.Name = new BaseFormattedName(other.Name);
            this.OrganizationId = other.OrganizationId;
        }

        public object Clone()
        {
            return new Sport(this);
        }

        public override int GetHashCode()
        {
            // All six properties that Equals compares feed the hash; a null Name or header value
            // adds 0.
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.SportId);
            hashCode.Add(this.Name);
            hashCode.Add(this.OrganizationId);

            return hashCode.ToHashCode();
        }

        public bool Equals(Sport other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Each id compares ordinally and case-sensitively; Name and the header values use
            // their own Equals.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.SportId.Equals(other.SportId)
            &&
                this.Name.Equals(other.Name)
            &&
                this.OrganizationId.Equals(other.OrganizationId);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Sport);
        }

        public override string ToString()
        {
            return SportSupport.Instance.ToString(this);
        }
    }

}
