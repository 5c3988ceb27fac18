namespace DradeZa.Feed.ServiceContract
{
    using System;
    using System.Linq;

    using Omg.Types;
    using Renlarex.Types;
    using ServiceContract;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// The animal information
    /// <para>Topic: 1062978</para>
    /// <para>Contains "Source.SportEventId" starting, e.g. "TMG_A105120"</para>
    /// <para>Domain Id: 24 (depends on Feed or link; see Metadata table)</para>
    /// <para>Domain Name: VE_Feed (Olympic, Cycling, Move for New integration structure) or VE_Radar or MFS_Feed or a VE_Link_ domain</para>
    /// </summary>
    [StateInfoAttribute]
    public class Animal : IDataTransportType, ICloneable, IEquatable<Animal>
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
        /// Animal instance unique identifier
        /// </summary>
        [Key]
        [Bound(40)]
        public string AnimalId { get; set; } = String.Empty;

        /// <summary>
        /// Formatted animal name
        /// </summary>
        public BaseFormattedName Name { get; set; }

        /// <summary>
        /// Alternative formatted animal name data
        /// </summary>
        public BaseNamesList FormattedNames { get; set; }

        /// <summary>
        /// Specie of animal
        /// </summary>
        public AnimalSpecieKind Specie { get; set; }

        /// <summary>
        /// Animal colour
        /// <para>Value: "FINISHED" (For display)</para>
        /// <para>Value: "GLANDERS_AFFECTED" (No text shown)</para>
        /// <para>Value: "MA2" (No text shown)</para>
        /// <para>Value: "MA3" (No text shown)</para>
        /// <para>Value: "SUSPENDED_PARIS_METHOD" (For display)</para>
        /// <para>Value: "VACCINATED" (No text shown)</para>
        /// <para>Value: "WORST_RESULT_CHRISTI_METHOD" (No text shown)</para>
        /// </summary>
        [Optional]
        [Bound(20)]
        public string ColorCode { get; set; }

        /// <summary>
        /// Animal gender
        /// <para>Value: "F" (No text shown)</para>
        /// <para>Value: "M" (No text shown)</para>
        /// </summary>
        [Optional]
        [Bound(20)]
        public string GenderCode { get; set; }

        /// <summary>
        /// Reference to breed
        /// </summary>
        [Optional]
        [Bound(20)]
        public string BreedCode { get; set; }

        /// <summary>
        /// Animal birth date
        /// </summary>
        [Optional]
        public BaseDateTime BirthDate { get; set; }

        /// <summary>
        /// Animal birth place information
        /// </summary>
        [Optional]
        public BasePlace Birth { get; set; }

        /// <summary>
        /// The generally usable extension details (Tag and Value) are displayed (TYPE, FEI_ID, OWNER, COUNTRY, REGION ...)
        /// </summary>
        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// Creates a new <see cref="Animal"/> instance.
        /// </summary>
        public Animal()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Name and FormattedNames are not optional, so they start non-null. Equals and the
            // copy constructor dereference both.
            this.Name = new BaseFormattedName();
            this.FormattedNames = new BaseNamesList();
            // Specie starts at UNDEFINED. The optional codes, BirthDate and Birth stay null until
            // set.
            this.Specie = AnimalSpecieKind.UNDEFINED;
            this.Details = new Sequence<BaseExtension>();
        }

        /// <summary>
        /// Creates a new <see cref="Animal"/> instance.
        /// </summary>
        public Animal(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string AnimalId, BaseFormattedName Name, BaseNamesList FormattedNames, AnimalSpecieKind Specie, string ColorCode, string GenderCode, string BreedCode, BaseDateTime BirthDate, BasePlace Birth, ISequence<BaseExtension> Details)
        {
            // Arguments are stored as given, and Details keeps the caller's sequence. AnimalId,
            // Name and FormattedNames must not be null for Equals to work.
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.AnimalId = AnimalId;
            this.Name = Name;
            this.FormattedNames = FormattedNames;
            this.Specie = Specie;
            this.ColorCode = ColorCode;
            this.GenderCode = GenderCode;
            this.BreedCode = BreedCode;
            this.BirthDate = BirthDate;
            this.Birth = Birth;
            this.Details = Details;
        }

        /// <summary>
        /// Creates a new <see cref="Animal"/> instance.
        /// </summary>
        public Animal(Animal other)
        {
            if (other == null)
            {
                // Copying from null leaves every member null, including Details, Name and
                // FormattedNames.
                return;
            }
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.AnimalId = other.AnimalId;
            // Name and FormattedNames are copied unconditionally, unlike the optional members
            // below.
            this.Name = new BaseFormattedName(other.Name);
            this.FormattedNames = new BaseNamesList(other.FormattedNames);
            this.Specie = other.Specie;
            // The optional codes are plain string assignments, so a null code stays null in the
            // copy.
            this.ColorCode = other.ColorCode;
            this.GenderCode = other.GenderCode;
            this.BreedCode = other.BreedCode;
            // BirthDate and Birth are copied only when present, so absence is preserved rather
            // than replaced by an empty object.
            if (other.BirthDate != null)
            {
                this.BirthDate = new BaseDateTime(other.BirthDate);
            }
            if (other.Birth != null)
            {
                this.Birth = new BasePlace(other.Birth);
            }
            // Details is rebuilt from copies of each BaseExtension, keeping their order.
            this.Details = new Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        /// <summary>
        /// Clones the current <see cref="Animal"/> instance.
        /// </summary>
        public object Clone()
        {
            return new Animal(this);
        }

        /// <summary>
        /// Returns the hashcode for the current <see cref="Animal"/> instance.
        /// </summary>

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.AnimalId);
            hash.Add(this.Name);
            hash.Add(this.FormattedNames);
            hash.Add(this.Specie);
            hash.Add(this.ColorCode);
            hash.Add(this.GenderCode);
            hash.Add(this.BreedCode);
            // HashCode.Add accepts null, so the optional members can be hashed without checks.
            hash.Add(this.BirthDate);
            hash.Add(this.Birth);
            // Only the count of Details is hashed, which stays consistent with SequenceEqual
            // requiring equal counts.
            hash.Add(this.Details.Count);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns whether the given <see cref="Animal"/> instance is equal to the current <see cref="Animal"/> instance.
        /// </summary>
        public bool Equals(Animal other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Required members use instance Equals and must be non-null. Optional ones use
            // Object.Equals, so null vs null is equal, while a null ColorCode and "" are unequal.
            return this.Source.Equals(other.Source) &&
                   this.StfTime.Equals(other.StfTime) &&
                   this.TimeCode.Equals(other.TimeCode) &&
                   this.AnimalId.Equals(other.AnimalId) &&
                   this.Name.Equals(other.Name) &&
                   this.FormattedNames.Equals(other.FormattedNames) &&
                   this.Specie.Equals(other.Specie) &&
                   Object.Equals(this.ColorCode, other.ColorCode) &&
                   Object.Equals(this.GenderCode, other.GenderCode) &&
                   Object.Equals(this.BreedCode, other.BreedCode) &&
                   Object.Equals(this.BirthDate, other.BirthDate) &&
                   Object.Equals(this.Birth, other.Birth) &&
                   this.Details.SequenceEqual(other.Details);
        }

        /// <summary>
        /// Returns whether the given <see cref="object"/> instance is equal to the current <see cref="Animal"/> instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Animal);
        }

        /// <summary>
        /// Returns the string representation of the current <see cref="Animal"/> instance.
        /// </summary>
        public override string ToString()
        {
            return AnimalSupport.Instance.ToString(this);
        }
    }
}
