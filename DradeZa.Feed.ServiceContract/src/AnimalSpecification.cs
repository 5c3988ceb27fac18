namespace DradeZa.Feed.ServiceContract
{
    using System;

    using Omg.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The animal specification information
    /// <para>Topic: 2900094</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    [StateInfoAttribute]
    public class AnimalSpecification : IDataTransportType, ICloneable, IEquatable<AnimalSpecification>
    {
        /// <summary>
        /// The source information for this publication (variables and properties)
        /// </summary>
        public BaseSource Source { get; set; }

        /// <summary>
        /// The overall time information
        /// </summary>
        public StfTime StfTime { get; set; }

        /// <summary>
        /// Used to measure time differences between messages, commonly started at zero.
        /// </summary>
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Specie of animal
        /// </summary>
        [Key]
        public AnimalSpecieKind SpecieId { get; set; }

        /// <summary>
        /// The category of the update in this instance (normal updates, exceptional updates like penalties and alert messages etc.)
        /// </summary>
        [Key]
        [Bound(20)]
        public string CategoryId { get; set; } = String.Empty;

        /// <summary>
        /// Animal code or variant
        /// </summary>
        [Key]
        [Bound(20)]
        public string CodeId { get; set; } = String.Empty;

        /// <summary>
        /// Description of animal code or variant
        /// </summary>
        [Bound(80)]
        public string Description { get; set; } = String.Empty;

        /// <summary>
        /// Creates a new <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public AnimalSpecification()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // SpecieId starts at UNDEFINED. Together with CategoryId and CodeId, which are empty
            // strings by default, it forms the key marked on the properties.
            this.SpecieId = AnimalSpecieKind.UNDEFINED;
        }

        /// <summary>
        /// Creates a new <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public AnimalSpecification(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, AnimalSpecieKind SpecieId, string CategoryId, string CodeId, string Description)
        {
            // Values are stored as given. CategoryId, CodeId and Description must not be null,
            // because Equals calls them directly.
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.SpecieId = SpecieId;
            this.CategoryId = CategoryId;
            this.CodeId = CodeId;
            this.Description = Description;
        }

        /// <summary>
        /// Creates a new <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public AnimalSpecification(AnimalSpecification other)
        {
            if (other == null)
            {
                // Copying from null leaves every member null, including the strings that normally
                // start empty.
                return;
            }
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            // The remaining members are an enum and immutable strings, so plain assignment copies
            // them fully.
            this.SpecieId = other.SpecieId;
            this.CategoryId = other.CategoryId;
            this.CodeId = other.CodeId;
            this.Description = other.Description;
        }

        /// <summary>
        /// Clones the current <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public object Clone()
        {
            return new AnimalSpecification(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="AnimalSpecification"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            // Every member is hashed, and there are no sequences here, so the hash covers the full
            // contents.
            var hash = new HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.SpecieId);
            hash.Add(this.CategoryId);
            hash.Add(this.CodeId);
            hash.Add(this.Description);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="AnimalSpecification"/> instance is equal to the current <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public bool Equals(AnimalSpecification other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality also covers Source, StfTime and TimeCode. Two instances with the same key
            // but different timing are therefore unequal.
            return this.Source.Equals(other.Source) &&
                   this.StfTime.Equals(other.StfTime) &&
                   this.TimeCode.Equals(other.TimeCode) &&
                   this.SpecieId.Equals(other.SpecieId) &&
                   this.CategoryId.Equals(other.CategoryId) &&
                   this.CodeId.Equals(other.CodeId) &&
                   this.Description.Equals(other.Description);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AnimalSpecification);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="AnimalSpecification"/> instance.
        /// </summary>
        public override string ToString()
        {
            return AnimalSpecificationSupport.Instance.ToString(this);
        }
    }
}
