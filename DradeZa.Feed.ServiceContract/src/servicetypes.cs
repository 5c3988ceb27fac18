/*
 * Defines seven data-transport records that share one pattern: each carries a Source, StfTime and
 * TimeCode next to its own keyed fields. Each record has three constructors. The default one fills
 * nested members with fresh objects and empty sequences, the field-wise one stores the caller's
 * references unchanged, and the copy constructor rebuilds nested members through their own copy
 * constructors, which Clone relies on. Equality compares every member, using SequenceEqual for
 * sequences and object.Equals for optional members, while the hash code folds in only the count of
 * each sequence. ToString hands formatting to the matching Support class's Instance.
 */
namespace DradeZa.Feed.ServiceContract {

    using global::System.Linq;

    /// <summary>
    /// Record identified by CategoryTypeId that holds an ordered sequence of BaseCodeValue entries
    /// alongside the shared Source, StfTime and TimeCode.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class CategoryType : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<CategoryType>
    {
        /// <summary>
        /// The attributes mark this as the key with a bound of 40, but the auto-property accepts a
        /// string of any length. It starts as string.Empty, so Equals can call
        /// CategoryTypeId.Equals on a default-built instance.
        /// </summary>
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(40)]
        public string CategoryTypeId { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Get-only, so only a constructor can assign it; callers change its contents instead of
        /// replacing it. The copy constructor gives each clone its own sequence of copied elements.
        /// </summary>
        public global::Omg.Types.ISequence<BaseCodeValue> Codes { get; }

        /// <summary>
        /// Gives every reference member a fresh object, because Equals and GetHashCode dereference
        /// Source, StfTime, TimeCode and Codes without null checks.
        /// </summary>
        public CategoryType()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Codes = new global::Renlarex.Types.Sequence<BaseCodeValue>();
        }

        /// <summary>
        /// Stores each argument as given, without copying, so the instance shares the caller's
        /// objects and Codes sequence and later changes to them show through here. A null argument
        /// leaves that member null, including CategoryTypeId, whose string.Empty default is
        /// overwritten.
        /// </summary>
        public CategoryType(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string CategoryTypeId, global::Omg.Types.ISequence<BaseCodeValue> Codes)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.CategoryTypeId = CategoryTypeId;
            this.Codes = Codes;
        }

        /// <summary>
        /// Deep copy: nested members are rebuilt through their copy constructors and each Codes
        /// element through new BaseCodeValue(element), so the clone shares no nested object with
        /// other.
        /// </summary>
        public CategoryType(CategoryType other)
        {
            // With a null argument the constructor returns at once. CategoryTypeId keeps its
            // string.Empty initializer, but Source, StfTime, TimeCode and Codes stay null, unlike
            // after the default constructor.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.CategoryTypeId = other.CategoryTypeId;
            this.Codes = new global::Renlarex.Types.Sequence<BaseCodeValue>(other.Codes.Select(element => new BaseCodeValue(element)));
        }

        /// <summary>
        /// Returns a deep copy typed as object through the copy constructor; callers cast the
        /// result back to CategoryType.
        /// </summary>
        public object Clone()
        {
            return new CategoryType(this);
        }

        /// <summary>
        /// Hashes the nested members and the key, but only the number of Codes entries, not their
        /// contents. This stays consistent with Equals because equal sequences always have equal
        /// counts. Two records whose Codes differ only in values, such as [a, b] and [c, d], both
        /// add 2 and may collide while still comparing unequal.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.CategoryTypeId);
            hash.Add(this.Codes.Count);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Compares member by member and stops at the first mismatch. The key uses string.Equals,
        /// so the comparison is ordinal and case-sensitive, and Codes must hold equal elements in
        /// the same order.
        /// </summary>
        public bool Equals(CategoryType other)
        {
            // This is a reference check, since the class declares no == operator.
            if (other == null)
            {
                return false;
            }

            // Skips the member walk, including the SequenceEqual over Codes, when both references
            // point to the same object.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.CategoryTypeId.Equals(other.CategoryTypeId) &&
                this.Codes.SequenceEqual(other.Codes);
        }

        /// <summary>
        /// The as cast turns an object of any other type into null, which the typed Equals answers
        /// with false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CategoryType);
        }

        /// <summary>
        /// This method only delegates; the text format is defined by CategoryTypeSupport.Instance.
        /// </summary>
        public override string ToString()
        {
            return CategoryTypeSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Record keyed by CountryId with a single BaseFormattedName and no sequences, so its hash
    /// covers every member in full.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class Country : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<Country>
    {
        /// <summary>
        /// Key with a bound of 10, shorter than the 40 used by most ids in this namespace;
        /// Organization.CountryId carries the same bound.
        /// </summary>
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(10)]
        public string CountryId { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        public BaseFormattedName Name { get; set; }

        public Country()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Name = new BaseFormattedName();
        }

        /// <summary>
        /// Keeps the caller's BaseFormattedName and other objects by reference; only the copy
        /// constructor detaches them.
        /// </summary>
        public Country(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string CountryId, BaseFormattedName Name)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.CountryId = CountryId;
            this.Name = Name;
        }

        /// <summary>
        /// Copies Name through BaseFormattedName's copy constructor along with the three shared
        /// nested members. A null other leaves those four null and CountryId empty.
        /// </summary>
        public Country(Country other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.CountryId = other.CountryId;
            this.Name = new BaseFormattedName(other.Name);
        }

        public object Clone()
        {
            return new Country(this);
        }

        /// <summary>
        /// Every member, Name included, feeds the hash, because Country has no sequence whose count
        /// would stand in for its contents.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.CountryId);
            hash.Add(this.Name);

            return hash.ToHashCode();
        }

        public bool Equals(Country other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // All five members are required and are compared through their own Equals, so none of
            // them may be null on this instance when this runs.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.CountryId.Equals(other.CountryId) &&
                this.Name.Equals(other.Name);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Country);
        }

        public override string ToString()
        {
            return CountrySupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Record whose key is CupId together with TypeId. It also carries an optional TypeModifier, a
    /// BaseCupInfo and four sequences: Competitions and Categories as strings, Rankings as nested
    /// BaseCup records and Details as BaseExtension entries.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class Cup : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<Cup>
    {
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(40)]
        public string CupId { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        public BaseCodeDescription Name { get; set; }

        /// <summary>
        /// Also marked as a key, which makes the key of a cup the pair CupId and TypeId; the
        /// default constructor sets it to UNDEFINED.
        /// </summary>
        [global::Omg.Types.Key]
        public CupTypeIdKind TypeId { get; set; }

        /// <summary>
        /// Optional, so unlike CupId it has no string.Empty initializer and stays null after the
        /// default constructor. Equals therefore uses object.Equals, under which null equals null
        /// but null differs from an empty string.
        /// </summary>
        [global::Omg.Types.Optional]
        [global::Omg.Types.Bound(40)]
        public string TypeModifier { get; set; }

        public BaseCupInfo Info { get; set; }

        /// <summary>
        /// Competitions and Categories hold plain strings, and strings are immutable, so the copy
        /// constructor copies these two lists without cloning their elements.
        /// </summary>
        public global::Omg.Types.ISequence<string> Competitions { get; }

        public global::Omg.Types.ISequence<string> Categories { get; }

        public global::Omg.Types.ISequence<BaseCup> Rankings { get; }

        public global::Omg.Types.ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// Sets TypeId to UNDEFINED explicitly and leaves TypeModifier null; every other reference
        /// member and all four sequences get a fresh empty object.
        /// </summary>
        public Cup()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Name = new BaseCodeDescription();
            this.TypeId = CupTypeIdKind.UNDEFINED;
            this.Info = new BaseCupInfo();
            this.Competitions = new global::Renlarex.Types.Sequence<string>();
            this.Categories = new global::Renlarex.Types.Sequence<string>();
            this.Rankings = new global::Renlarex.Types.Sequence<BaseCup>();
            this.Details = new global::Renlarex.Types.Sequence<BaseExtension>();
        }

        /// <summary>
        /// All twelve values are taken as passed, so the four sequences are shared with the caller,
        /// not copied.
        /// </summary>
        public Cup(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string CupId, BaseCodeDescription Name, CupTypeIdKind TypeId, string TypeModifier, BaseCupInfo Info, global::Omg.Types.ISequence<string> Competitions, global::Omg.Types.ISequence<string> Categories, global::Omg.Types.ISequence<BaseCup> Rankings, global::Omg.Types.ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.CupId = CupId;
            this.Name = Name;
            this.TypeId = TypeId;
            this.TypeModifier = TypeModifier;
            this.Info = Info;
            this.Competitions = Competitions;
            this.Categories = Categories;
            this.Rankings = Rankings;
            this.Details = Details;
        }

        /// <summary>
        /// Rebuilds Rankings and Details element by element through the BaseCup and BaseExtension
        /// copy constructors, while the string sequences only get new containers.
        /// </summary>
        public Cup(Cup other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.CupId = other.CupId;
            this.Name = new BaseCodeDescription(other.Name);
            this.TypeId = other.TypeId;
            this.TypeModifier = other.TypeModifier;
            this.Info = new BaseCupInfo(other.Info);
            this.Competitions = new global::Renlarex.Types.Sequence<string>(other.Competitions);
            this.Categories = new global::Renlarex.Types.Sequence<string>(other.Categories);
            this.Rankings = new global::Renlarex.Types.Sequence<BaseCup>(other.Rankings.Select(element => new BaseCup(element)));
            this.Details = new global::Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new Cup(this);
        }

        /// <summary>
        /// The sequences contribute only their four counts. For example, a cup with 3 rankings and
        /// 0 details adds 3 and 0, just like another cup with 3 different rankings and 0 details.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.CupId);
            hash.Add(this.Name);
            hash.Add(this.TypeId);
            hash.Add(this.TypeModifier);
            hash.Add(this.Info);
            hash.Add(this.Competitions.Count);
            hash.Add(this.Categories.Count);
            hash.Add(this.Rankings.Count);
            hash.Add(this.Details.Count);

            return hash.ToHashCode();
        }

        public bool Equals(Cup other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The optional TypeModifier goes through object.Equals, so a null on either side does
            // not throw; all other members are required and have their Equals called directly.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.CupId.Equals(other.CupId) &&
                this.Name.Equals(other.Name) &&
                this.TypeId.Equals(other.TypeId) &&
                object.Equals(this.TypeModifier, other.TypeModifier) &&
                this.Info.Equals(other.Info) &&
                this.Competitions.SequenceEqual(other.Competitions) &&
                this.Categories.SequenceEqual(other.Categories) &&
                this.Rankings.SequenceEqual(other.Rankings) &&
                this.Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Cup);
        }

        public override string ToString()
        {
            return CupSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Record keyed by EquipmentId with a formatted name, a BaseNamesList of further names and a
    /// sequence of BaseExtension details.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class Equipment : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<Equipment>
    {
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(40)]
        public string EquipmentId { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        public BaseFormattedName Name { get; set; }

        /// <summary>
        /// Created by the default constructor and deep-copied through BaseNamesList's copy
        /// constructor; it is compared and hashed as one object.
        /// </summary>
        public BaseNamesList FormattedNames { get; set; }

        public global::Omg.Types.ISequence<BaseExtension> Details { get; }

        public Equipment()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Name = new BaseFormattedName();
            this.FormattedNames = new BaseNamesList();
            this.Details = new global::Renlarex.Types.Sequence<BaseExtension>();
        }

        public Equipment(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string EquipmentId, BaseFormattedName Name, BaseNamesList FormattedNames, global::Omg.Types.ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.EquipmentId = EquipmentId;
            this.Name = Name;
            this.FormattedNames = FormattedNames;
            this.Details = Details;
        }

        /// <summary>
        /// Uses the same deep-copy scheme: Name and FormattedNames go through their copy
        /// constructors, and Details is copied element by element.
        /// </summary>
        public Equipment(Equipment other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.EquipmentId = other.EquipmentId;
            this.Name = new BaseFormattedName(other.Name);
            this.FormattedNames = new BaseNamesList(other.FormattedNames);
            this.Details = new global::Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new Equipment(this);
        }

        /// <summary>
        /// FormattedNames is hashed as an object while Details adds only its count, so a change
        /// inside Details alone leaves the hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.EquipmentId);
            hash.Add(this.Name);
            hash.Add(this.FormattedNames);
            hash.Add(this.Details.Count);

            return hash.ToHashCode();
        }

        public bool Equals(Equipment other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Details must match element for element and in order, so the same extensions in a
            // different order make two records unequal.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.EquipmentId.Equals(other.EquipmentId) &&
                this.Name.Equals(other.Name) &&
                this.FormattedNames.Equals(other.FormattedNames) &&
                this.Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Equipment);
        }

        public override string ToString()
        {
            return EquipmentSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Record with a two-part key, TournamentNodeId and ParticipantId, plus a Sanction string.
    /// Besides the shared three nested members it holds no objects and no sequences.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class FalseStart : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<FalseStart>
    {
        /// <summary>
        /// Bound of 80, twice that of ParticipantId; both members are marked as keys.
        /// </summary>
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Not marked Optional, so it starts as string.Empty and Equals calls Sanction.Equals
        /// directly. It therefore must not be null on this instance when Equals runs.
        /// </summary>
        [global::Omg.Types.Bound(20)]
        public string Sanction { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Only the three shared nested members need objects here, since the three strings already
        /// start as string.Empty.
        /// </summary>
        public FalseStart()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        public FalseStart(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string ParticipantId, string Sanction)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ParticipantId = ParticipantId;
            this.Sanction = Sanction;
        }

        /// <summary>
        /// Strings are copied by reference, which is enough because they are immutable; only the
        /// nested objects are rebuilt.
        /// </summary>
        public FalseStart(FalseStart other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            this.ParticipantId = other.ParticipantId;
            this.Sanction = other.Sanction;
        }

        public object Clone()
        {
            return new FalseStart(this);
        }

        /// <summary>
        /// Every member is a string or a nested object, so the hash reflects the full content
        /// rather than counts.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.TournamentNodeId);
            hash.Add(this.ParticipantId);
            hash.Add(this.Sanction);

            return hash.ToHashCode();
        }

        public bool Equals(FalseStart other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The key and Sanction strings use ordinal, case-sensitive string.Equals, so sanctions
            // "a" and "A" compare unequal.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.TournamentNodeId.Equals(other.TournamentNodeId) &&
                this.ParticipantId.Equals(other.ParticipantId) &&
                this.Sanction.Equals(other.Sanction);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as FalseStart);
        }

        public override string ToString()
        {
            return FalseStartSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Small record keyed by GenderId, with a Description bounded at 20 and the shared three nested
    /// members.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class Gender : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<Gender>
    {
        /// <summary>
        /// Bound(1) is the tightest bound in this namespace. As elsewhere, the setter does not
        /// enforce it, so a longer id is stored unchanged.
        /// </summary>
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(1)]
        public string GenderId { get; set; } = string.Empty;

        [global::Omg.Types.Bound(20)]
        public string Description { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        public Gender()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Takes GenderId and Description as given; passing null replaces their string.Empty
        /// defaults and leaves them null.
        /// </summary>
        public Gender(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string GenderId, string Description)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.GenderId = GenderId;
            this.Description = Description;
        }

        /// <summary>
        /// Follows the FalseStart pattern: it rebuilds the three nested members and shares the
        /// immutable strings.
        /// </summary>
        public Gender(Gender other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.GenderId = other.GenderId;
            this.Description = other.Description;
        }

        public object Clone()
        {
            return new Gender(this);
        }

        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.GenderId);
            hash.Add(this.Description);

            return hash.ToHashCode();
        }

        public bool Equals(Gender other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Description is required, so it is compared through its own Equals rather than
            // object.Equals, unlike the optional members in Cup and Organization.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.GenderId.Equals(other.GenderId) &&
                this.Description.Equals(other.Description);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Gender);
        }

        public override string ToString()
        {
            return GenderSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Record keyed by OrganizationId with a type, a formatted name, five optional scalar members
    /// and a sequence of BaseExtension biographies.
    /// </summary>
    [global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices.StateInfo]
    public class Organization : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
     , global::System.ICloneable
     , global::System.IEquatable<Organization>
    {
        [global::Omg.Types.Key]
        [global::Omg.Types.Bound(40)]
        public string OrganizationId { get; set; } = string.Empty;

        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Enum member set to UNDEFINED by the default constructor; it is copied and compared by
        /// value.
        /// </summary>
        public OrganizationTypeKind Type { get; set; }

        public BaseFormattedName Name { get; set; }

        /// <summary>
        /// This optional string and the ones below get no initializer, so they are null until set
        /// and are compared with object.Equals.
        /// </summary>
        [global::Omg.Types.Optional]
        [global::Omg.Types.Bound(20)]
        public string Continent { get; set; }

        /// <summary>
        /// A nullable bool keeps absence (null) distinct from false. Under object.Equals, null and
        /// false are unequal, and two nulls are equal.
        /// </summary>
        [global::Omg.Types.Optional]
        public bool? IsHistoric { get; set; }

        /// <summary>
        /// Carries the same bound of 10 as Country.CountryId.
        /// </summary>
        [global::Omg.Types.Optional]
        [global::Omg.Types.Bound(10)]
        public string CountryId { get; set; }

        [global::Omg.Types.Optional]
        [global::Omg.Types.Bound(40)]
        public string City { get; set; }

        [global::Omg.Types.Optional]
        [global::Omg.Types.Bound(40)]
        public string RegionLeague { get; set; }

        public global::Omg.Types.ISequence<BaseExtension> Biographies { get; }

        /// <summary>
        /// Sets only the required reference members and Type; the five optional members stay null.
        /// </summary>
        public Organization()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Type = OrganizationTypeKind.UNDEFINED;
            this.Name = new BaseFormattedName();
            this.Biographies = new global::Renlarex.Types.Sequence<BaseExtension>();
        }

        /// <summary>
        /// Stores all twelve arguments as given, Biographies included, so the sequence is shared
        /// with the caller.
        /// </summary>
        public Organization(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string OrganizationId, OrganizationTypeKind Type, BaseFormattedName Name, string Continent, bool? IsHistoric, string CountryId, string City, string RegionLeague, global::Omg.Types.ISequence<BaseExtension> Biographies)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.OrganizationId = OrganizationId;
            this.Type = Type;
            this.Name = Name;
            this.Continent = Continent;
            this.IsHistoric = IsHistoric;
            this.CountryId = CountryId;
            this.City = City;
            this.RegionLeague = RegionLeague;
            this.Biographies = Biographies;
        }

        /// <summary>
        /// The optional strings and IsHistoric are copied as immutable references or values, while
        /// Name and each Biographies element are rebuilt.
        /// </summary>
        public Organization(Organization other)
        {
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.OrganizationId = other.OrganizationId;
            this.Type = other.Type;
            this.Name = new BaseFormattedName(other.Name);
            this.Continent = other.Continent;
            this.IsHistoric = other.IsHistoric;
            this.CountryId = other.CountryId;
            this.City = other.City;
            this.RegionLeague = other.RegionLeague;
            this.Biographies = new global::Renlarex.Types.Sequence<BaseExtension>(other.Biographies.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new Organization(this);
        }

        /// <summary>
        /// Optional members are added even when null. Biographies adds only its count, so two
        /// organizations holding 2 different biographies each can be told apart by the hash only
        /// through their other members.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new global::System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.OrganizationId);
            hash.Add(this.Type);
            hash.Add(this.Name);
            hash.Add(this.Continent);
            hash.Add(this.IsHistoric);
            hash.Add(this.CountryId);
            hash.Add(this.City);
            hash.Add(this.RegionLeague);
            hash.Add(this.Biographies.Count);

            return hash.ToHashCode();
        }

        public bool Equals(Organization other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The five optional members go through object.Equals, which handles null on either
            // side. For example, City null versus null is equal, but null versus an empty string
            // is not.
            return
                this.Source.Equals(other.Source) &&
                this.StfTime.Equals(other.StfTime) &&
                this.TimeCode.Equals(other.TimeCode) &&
                this.OrganizationId.Equals(other.OrganizationId) &&
                this.Type.Equals(other.Type) &&
                this.Name.Equals(other.Name) &&
                object.Equals(this.Continent, other.Continent) &&
                object.Equals(this.IsHistoric, other.IsHistoric) &&
                object.Equals(this.CountryId, other.CountryId) &&
                object.Equals(this.City, other.City) &&
                object.Equals(this.RegionLeague, other.RegionLeague) &&
                this.Biographies.SequenceEqual(other.Biographies);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Organization);
        }

        /// <summary>
        /// Formatting is delegated to OrganizationSupport.Instance.
        /// </summary>
        public override string ToString()
        {
            return OrganizationSupport.Instance.ToString(this);
        }
    }
}
