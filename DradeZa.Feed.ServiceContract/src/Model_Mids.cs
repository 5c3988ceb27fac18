/*
 * Declares seven data-transport record types, each implementing IDataTransportType, ICloneable and
 * IEquatable, and each starting with the same Source, StfTime and TimeCode header objects. Key
 * attributes mark the properties that identify a sample, Bound attributes give string length
 * limits, and Optional marks strings that may be null. Every type offers the same three
 * constructors: empty defaults, all values, and a copy of another instance. Clone goes through the
 * copy constructor, Equals and GetHashCode cover every property, and ToString hands off to the
 * matching Support singleton aliased above. The types hold no shared state and do not refer to one
 * another.
 */
using System.Linq;
using System;
using Renlarex.Types;
using Renlarex.Utils;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Publication;
using Omg.Types;


using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Rel_Organization_OrganizationSupport = DradeZa.Feed.ServiceContract.Rel_Organization_OrganizationSupport;
using Rel_Participant_ParticipantSupport = DradeZa.Feed.ServiceContract.Rel_Participant_ParticipantSupport;
using Rel_Person_OrganizationSupport = DradeZa.Feed.ServiceContract.Rel_Person_OrganizationSupport;
using Rel_Record_RecordSupport = DradeZa.Feed.ServiceContract.Rel_Record_RecordSupport;
using RecordTypeSupport = DradeZa.Feed.ServiceContract.RecordTypeSupport;
using RegistrationSupport = DradeZa.Feed.ServiceContract.RegistrationSupport;
using RegistrationRoleSupport = DradeZa.Feed.ServiceContract.RegistrationRoleSupport;


using KeyAttribute = Omg.Types.KeyAttribute;
using BoundAttribute = Omg.Types.BoundAttribute;
using OptionalAttribute = Omg.Types.OptionalAttribute;












namespace DradeZa.Feed.ServiceContract
{
/// <summary>
/// Record-type entry identified by RecordTypeId alone, carrying a Name and an Order next to the
/// common header.
/// </summary>
[StateInfoAttribute()]
public class  RecordType  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<RecordType>
{

    
     /// <summary>
     /// The default constructor gives Source a fresh BaseSource so Equals can call Source.Equals
     /// without a null check; the value constructor stores whatever it is given.
     /// </summary>
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// The only Key field of this type, with a Bound of 20. The string.Empty initializer keeps it
    /// non-null even when the copy constructor returns early, which matters because Equals calls
    /// RecordTypeId.Equals on this side.
    /// </summary>
    [Key()]
    [Bound(20)]
     public string RecordTypeId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Required rather than Optional, so it starts as string.Empty and is compared with instance
    /// string Equals, which is ordinal.
    /// </summary>
    [Bound(80)]
     public string Name
    {
        get;set;
    } = string.Empty;
     /// <summary>
     /// Not part of the key, but it still counts in Equals and GetHashCode, so two entries
     /// differing only in Order are unequal.
     /// </summary>
     public int Order
    {
        get;set;
    }


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public RecordType()
    {
        // ctor
        unchecked
        {
            // Property initializers have already set RecordTypeId and Name to string.Empty before
            // this body runs, so only the header objects and Order need values here.
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
            this.Order = (int)0;
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public RecordType(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string RecordTypeId,
        string Name,
        int Order
    )
    {
        // Stores each argument as given, with no copying or null checks. Equals dereferences
        // Source, StfTime, TimeCode, RecordTypeId and Name on this instance, so callers should
        // pass non-null values for them.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.RecordTypeId = RecordTypeId;
            this.Name = Name;
            this.Order = Order;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public RecordType(RecordType other)
    {
        // With a null source the constructor returns early. The two strings keep their
        // string.Empty initializers, while the three header properties stay null.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            // New header objects are built through their copy constructors, so the new instance
            // does not hold the same header objects as other; strings are immutable and can be
            // shared.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.RecordTypeId = other.RecordTypeId;
            this.Name = other.Name;
            this.Order = other.Order;
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        // Routes through the copy constructor; the result is typed object because of ICloneable,
        // so callers cast it back to RecordType.
        return new RecordType(this);
    }

    public override int GetHashCode() {
        unchecked {
            // Combines every property in declaration order, matching the properties Equals
            // compares. Equal instances hash alike as long as each header type's GetHashCode
            // agrees with its Equals.
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.RecordTypeId);
            hash.Add(this.Name);
            hash.Add(this.Order);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Compares all properties, not just the Key. Two entries with RecordTypeId "A" but Names "X"
    /// and "Y" are unequal even though they share a key.
    /// </summary>
    public bool Equals(RecordType other) {
        if (other == null) {
            return false;
        }
        // Same reference means equal without walking the properties.
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.RecordTypeId.Equals(other.RecordTypeId) &&
            this.Name.Equals(other.Name) &&
            this.Order.Equals(other.Order);
    }

    /// <summary>
    /// The as cast yields null for null or for an object of another type, and the typed overload
    /// turns that into false.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as RecordType);
    }

    public override string ToString() {
        // Formatting belongs to the RecordTypeSupport singleton, so the text form follows that
        // class, not the properties listed here.
        return RecordTypeSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Links a participant to a tournament node through a composite key of TournamentNodeId plus
/// ParticipantId, with optional descriptive strings and a Details list of extensions.
/// </summary>
[StateInfoAttribute()]
public class  Registration  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<Registration>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// First of the two Key parts, with a Bound of 80; it starts as string.Empty, so it is non-null
    /// before any assignment.
    /// </summary>
    [Key()]
    [Bound(80)]
     public string TournamentNodeId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Second Key part; a sample's key is only complete with both this and TournamentNodeId.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string ParticipantId
    {
        get;set;
    } = string.Empty;
     /// <summary>
     /// Set to RegistrationTypeKind.UNDEFINED by the default constructor.
     /// </summary>
     public RegistrationTypeKind Type
    {
        get;set;
    }

    /// <summary>
    /// Optional strings such as this one start as null, and Equals compares them with
    /// object.Equals. A null on either side is then handled, and two nulls count as equal.
    /// </summary>
    [Optional()]
    [Bound(10)]
     public string Bib
    {
        get;set;
    }
    /// <summary>
    /// Required, unlike its neighbour RegistrationRoleModifier: it is initialised to string.Empty
    /// and compared with instance Equals.
    /// </summary>
    [Bound(40)]
     public string RegistrationRoleId
    {
        get;set;
    } = string.Empty;
    [Optional()]
    [Bound(80)]
     public string RegistrationRoleModifier
    {
        get;set;
    }
    [Optional()]
    [Bound(40)]
     public string Role
    {
        get;set;
    }
    [Optional()]
    [Bound(40)]
     public string Position
    {
        get;set;
    }
    [Optional()]
    [Bound(40)]
     public string PositionGroup
    {
        get;set;
    }
     /// <summary>
     /// Set to RegistrationStatusKind.UNDEFINED by the default constructor, like Type.
     /// </summary>
     public RegistrationStatusKind Status
    {
        get;set;
    }
    [Optional()]
    [Bound(20)]
     public string Class
    {
        get;set;
    }
    [Optional()]
    [Bound(10)]
     public string Rank
    {
        get;set;
    }
    [Optional()]
    [Bound(20)]
     public string AgeClass
    {
        get;set;
    }
     /// <summary>
     /// Plain int, default 0, included in equality and hash.
     /// </summary>
     public int Order
    {
        get;set;
    }
     /// <summary>
     /// Get-only, so only a constructor can set the reference; after that, callers change the
     /// list's contents, not the list itself.
     /// </summary>
     public ISequence<BaseExtension> Details
    {get;}


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public Registration()
    {
        // ctor
        unchecked
        {
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
            // Both enum properties start at their UNDEFINED member rather than at whatever value 0
            // maps to.
            this.Type = (RegistrationTypeKind)RegistrationTypeKind.UNDEFINED;
            this.Bib = default(string);
            this.RegistrationRoleModifier = default(string);
            this.Role = default(string);
            this.Position = default(string);
            this.PositionGroup = default(string);
            this.Status = (RegistrationStatusKind)RegistrationStatusKind.UNDEFINED;
            this.Class = default(string);
            this.Rank = default(string);
            this.AgeClass = default(string);
            this.Order = (int)0;
            // Starts as an empty Sequence, so Count and SequenceEqual work on a default instance.
            this.Details = new Renlarex.Types.Sequence<BaseExtension>();
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public Registration(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string TournamentNodeId,
        string ParticipantId,
        RegistrationTypeKind Type,
        string Bib,
        string RegistrationRoleId,
        string RegistrationRoleModifier,
        string Role,
        string Position,
        string PositionGroup,
        RegistrationStatusKind Status,
        string Class,
        string Rank,
        string AgeClass,
        int Order,
        ISequence<BaseExtension> Details
    )
    {
        // Details is stored by reference, so this instance and the caller share one sequence and
        // edits made through either show in both.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ParticipantId = ParticipantId;
            this.Type = Type;
            this.Bib = Bib;
            this.RegistrationRoleId = RegistrationRoleId;
            this.RegistrationRoleModifier = RegistrationRoleModifier;
            this.Role = Role;
            this.Position = Position;
            this.PositionGroup = PositionGroup;
            this.Status = Status;
            this.Class = Class;
            this.Rank = Rank;
            this.AgeClass = AgeClass;
            this.Order = Order;
            this.Details = Details;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public Registration(Registration other)
    {
        // On null the constructor returns before Details is assigned, and because it is get-only
        // it can no longer be set afterwards.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.TournamentNodeId = other.TournamentNodeId;
            this.ParticipantId = other.ParticipantId;
            this.Type = other.Type;
            this.Bib = other.Bib;
            this.RegistrationRoleId = other.RegistrationRoleId;
            this.RegistrationRoleModifier = other.RegistrationRoleModifier;
            this.Role = other.Role;
            this.Position = other.Position;
            this.PositionGroup = other.PositionGroup;
            this.Status = other.Status;
            this.Class = other.Class;
            this.Rank = other.Rank;
            this.AgeClass = other.AgeClass;
            this.Order = other.Order;
            // Rebuilds Details as a new Sequence of BaseExtension copies in the same order, so
            // adding, removing or changing elements on the copy leaves other's list alone.
            this.Details = new Renlarex.Types.Sequence<BaseExtension>(
                from element in other.Details select 
                    new BaseExtension(element));
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new Registration(this);
    }

    /// <summary>
    /// Details adds only its Count to the hash. Two registrations that differ only in one Details
    /// element's content hash the same, and Equals still tells them apart. This stays consistent
    /// because equal sequences always have equal counts.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.TournamentNodeId);
            hash.Add(this.ParticipantId);
            hash.Add(this.Type);
            hash.Add(this.Bib);
            hash.Add(this.RegistrationRoleId);
            hash.Add(this.RegistrationRoleModifier);
            hash.Add(this.Role);
            hash.Add(this.Position);
            hash.Add(this.PositionGroup);
            hash.Add(this.Status);
            hash.Add(this.Class);
            hash.Add(this.Rank);
            hash.Add(this.AgeClass);
            hash.Add(this.Order);
            hash.Add(this.Details.Count);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Required strings use instance Equals and optional ones use object.Equals. Details is
    /// compared with SequenceEqual, element by element in order, so the same extensions in a
    /// different order make the instances unequal.
    /// </summary>
    public bool Equals(Registration other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.TournamentNodeId.Equals(other.TournamentNodeId) &&
            this.ParticipantId.Equals(other.ParticipantId) &&
            this.Type.Equals(other.Type) &&
            object.Equals(this.Bib, other.Bib) &&
            this.RegistrationRoleId.Equals(other.RegistrationRoleId) &&
            object.Equals(this.RegistrationRoleModifier, other.RegistrationRoleModifier) &&
            object.Equals(this.Role, other.Role) &&
            object.Equals(this.Position, other.Position) &&
            object.Equals(this.PositionGroup, other.PositionGroup) &&
            this.Status.Equals(other.Status) &&
            object.Equals(this.Class, other.Class) &&
            object.Equals(this.Rank, other.Rank) &&
            object.Equals(this.AgeClass, other.AgeClass) &&
            this.Order.Equals(other.Order) &&
            this.Details.SequenceEqual(other.Details);
    }

    /// <summary>
    /// Any non-Registration argument, including null, ends up as false through the as cast.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as Registration);
    }

    public override string ToString() {
        // Text form comes from the RegistrationSupport singleton.
        return RegistrationSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Role definition keyed by RegistrationRoleId together with the TypeId enum, with a Name and a
/// list of code-value Details.
/// </summary>
[StateInfoAttribute()]
public class  RegistrationRole  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<RegistrationRole>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// First Key part, with a Bound of 40; starts as string.Empty.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string RegistrationRoleId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// An enum as second Key part. The same RegistrationRoleId with two different TypeId values
    /// forms two separate keys, and Equals treats them as different.
    /// </summary>
    [Key()]
     public RegistrationRoleTypeIdKind TypeId
    {
        get;set;
    }
    /// <summary>
    /// Required name, compared with instance Equals, so it must be non-null on the instance Equals
    /// is called on.
    /// </summary>
    [Bound(80)]
     public string Name
    {
        get;set;
    } = string.Empty;
     /// <summary>
     /// Get-only list of BaseCodeValue entries; only constructors set the reference.
     /// </summary>
     public ISequence<BaseCodeValue> Details
    {get;}


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public RegistrationRole()
    {
        // ctor
        unchecked
        {
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
            // TypeId starts as UNDEFINED, so a default instance has an incomplete key until a real
            // role type is assigned.
            this.TypeId = (RegistrationRoleTypeIdKind)RegistrationRoleTypeIdKind.UNDEFINED;
            // Empty sequence, so hash and equality can read Count and elements on a default
            // instance.
            this.Details = new Renlarex.Types.Sequence<BaseCodeValue>();
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public RegistrationRole(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string RegistrationRoleId,
        RegistrationRoleTypeIdKind TypeId,
        string Name,
        ISequence<BaseCodeValue> Details
    )
    {
        // As with the other types, arguments are stored without copying; the Details sequence is
        // shared with the caller.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.RegistrationRoleId = RegistrationRoleId;
            this.TypeId = TypeId;
            this.Name = Name;
            this.Details = Details;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public RegistrationRole(RegistrationRole other)
    {
        // A null source leaves Details null, since a get-only property can only be set in a
        // constructor.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.RegistrationRoleId = other.RegistrationRoleId;
            this.TypeId = other.TypeId;
            this.Name = other.Name;
            // Each BaseCodeValue is copied through its copy constructor into a new Sequence, in
            // the source order.
            this.Details = new Renlarex.Types.Sequence<BaseCodeValue>(
                from element in other.Details select 
                    new BaseCodeValue(element));
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new RegistrationRole(this);
    }

    /// <summary>
    /// Like Registration, the list adds only its Count to the hash, while Equals compares elements.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.RegistrationRoleId);
            hash.Add(this.TypeId);
            hash.Add(this.Name);
            hash.Add(this.Details.Count);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Compares the two Key parts, Name and Details in order; Details must match element for
    /// element and in the same order.
    /// </summary>
    public bool Equals(RegistrationRole other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.RegistrationRoleId.Equals(other.RegistrationRoleId) &&
            this.TypeId.Equals(other.TypeId) &&
            this.Name.Equals(other.Name) &&
            this.Details.SequenceEqual(other.Details);
    }

    /// <summary>
    /// Falls back to the typed overload, returning false for null or for any other type.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as RegistrationRole);
    }

    public override string ToString() {
        // Text form comes from the RegistrationRoleSupport singleton.
        return RegistrationRoleSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Parent-child link between two organizations; both ids together form the key, and there are no
/// other payload properties beyond the header.
/// </summary>
[StateInfoAttribute()]
public class  Rel_Organization_Organization  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<Rel_Organization_Organization>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// Child side of the link, with a Bound of 40 and a string.Empty default.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string OrganizationId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Parent side of the link; an organization with two parents appears as two samples with
    /// different keys.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string ParentOrganizationId
    {
        get;set;
    } = string.Empty;


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public Rel_Organization_Organization()
    {
        // ctor
        unchecked
        {
            // Only the header needs setting here, because both ids already hold string.Empty from
            // their initializers.
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public Rel_Organization_Organization(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string OrganizationId,
        string ParentOrganizationId
    )
    {
        // Ids are stored as given; Equals calls OrganizationId.Equals, so a null here leaves the
        // instance unusable as the left side of a comparison.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.OrganizationId = OrganizationId;
            this.ParentOrganizationId = ParentOrganizationId;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public Rel_Organization_Organization(Rel_Organization_Organization other)
    {
        // Early return on null keeps the string.Empty ids and leaves the header properties null.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            // Fresh header objects built through their copy constructors; the two id strings are
            // shared, which is harmless because strings are immutable.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.OrganizationId = other.OrganizationId;
            this.ParentOrganizationId = other.ParentOrganizationId;
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new Rel_Organization_Organization(this);
    }

    /// <summary>
    /// Hash over the header and both ids, the same properties that Equals checks.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.OrganizationId);
            hash.Add(this.ParentOrganizationId);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Equal only when the header and both ids match; swapping child and parent gives an unequal
    /// link.
    /// </summary>
    public bool Equals(Rel_Organization_Organization other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.OrganizationId.Equals(other.OrganizationId) &&
            this.ParentOrganizationId.Equals(other.ParentOrganizationId);
    }

    /// <summary>
    /// The as cast maps null and foreign types to false.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as Rel_Organization_Organization);
    }

    public override string ToString() {
        // Text form comes from the Rel_Organization_OrganizationSupport singleton.
        return Rel_Organization_OrganizationSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Parent-child link between participants, keyed by both ids, with an Order and an optional
/// Function as payload.
/// </summary>
[StateInfoAttribute()]
public class  Rel_Participant_Participant  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<Rel_Participant_Participant>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// Child participant, with a Bound of 40.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string ParticipantId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Parent participant; together with ParticipantId it forms the key.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string ParentParticipantId
    {
        get;set;
    } = string.Empty;
     /// <summary>
     /// Payload, not key: two samples with the same pair of ids but different Order values share a
     /// key yet compare unequal.
     /// </summary>
     public int Order
    {
        get;set;
    }

    /// <summary>
    /// Optional, so it may be null; Equals compares it with object.Equals, and HashCode.Add accepts
    /// a null value.
    /// </summary>
    [Optional()]
    [Bound(80)]
     public string Function
    {
        get;set;
    }


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public Rel_Participant_Participant()
    {
        // ctor
        unchecked
        {
            // Order starts at 0 and Function at null, while the two ids get string.Empty from
            // their initializers.
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
            this.Order = (int)0;
            this.Function = default(string);
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public Rel_Participant_Participant(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string ParticipantId,
        string ParentParticipantId,
        int Order,
        string Function
    )
    {
        // No validation: Order may be any int, including negative values, and Function may be
        // null.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.ParentParticipantId = ParentParticipantId;
            this.Order = Order;
            this.Function = Function;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public Rel_Participant_Participant(Rel_Participant_Participant other)
    {
        // Returns on null, keeping only the initializer values.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            // New header instances; Order is copied by value and Function shares the same string
            // reference.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ParticipantId = other.ParticipantId;
            this.ParentParticipantId = other.ParentParticipantId;
            this.Order = other.Order;
            this.Function = other.Function;
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new Rel_Participant_Participant(this);
    }

    /// <summary>
    /// Function may be null here; HashCode.Add handles that, so a default instance hashes without
    /// error.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.ParticipantId);
            hash.Add(this.ParentParticipantId);
            hash.Add(this.Order);
            hash.Add(this.Function);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// The two required ids use instance Equals and the optional Function uses object.Equals, so a
    /// null Function on either side is fine.
    /// </summary>
    public bool Equals(Rel_Participant_Participant other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.ParticipantId.Equals(other.ParticipantId) &&
            this.ParentParticipantId.Equals(other.ParentParticipantId) &&
            this.Order.Equals(other.Order) &&
            object.Equals(this.Function, other.Function);
    }

    /// <summary>
    /// Typed Equals receives null for anything that is not a Rel_Participant_Participant.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as Rel_Participant_Participant);
    }

    public override string ToString() {
        // Text form comes from the Rel_Participant_ParticipantSupport singleton.
        return Rel_Participant_ParticipantSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Membership link from a person to an organization, keyed by both ids, with only the common header
/// as payload.
/// </summary>
[StateInfoAttribute()]
public class  Rel_Person_Organization  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<Rel_Person_Organization>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// Person side of the link, with a Bound of 40.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string PersonId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Organization side; a person in two organizations gives two samples with different keys.
    /// </summary>
    [Key()]
    [Bound(40)]
     public string OrganizationId
    {
        get;set;
    } = string.Empty;


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public Rel_Person_Organization()
    {
        // ctor
        unchecked
        {
            // Ids come from their string.Empty initializers; the body supplies only the header.
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public Rel_Person_Organization(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string PersonId,
        string OrganizationId
    )
    {
        // Stores the values without copying, including the caller's header objects.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.PersonId = PersonId;
            this.OrganizationId = OrganizationId;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public Rel_Person_Organization(Rel_Person_Organization other)
    {
        // A null source leaves the header null and the ids as string.Empty.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            // Header objects are rebuilt for the copy, and the ids are shared immutable strings.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.PersonId = other.PersonId;
            this.OrganizationId = other.OrganizationId;
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new Rel_Person_Organization(this);
    }

    /// <summary>
    /// Combines the header and both ids, the same properties Equals uses.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.PersonId);
            hash.Add(this.OrganizationId);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Equality needs the same header plus the same person and organization ids, compared
    /// ordinally.
    /// </summary>
    public bool Equals(Rel_Person_Organization other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.PersonId.Equals(other.PersonId) &&
            this.OrganizationId.Equals(other.OrganizationId);
    }

    /// <summary>
    /// Null or a different type gives false through the as cast.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as Rel_Person_Organization);
    }

    public override string ToString() {
        // Text form comes from the Rel_Person_OrganizationSupport singleton.
        return Rel_Person_OrganizationSupport.Instance.ToString(this);
    }

}

/// <summary>
/// Parent-child link between records, keyed by both record ids, with only the common header as
/// payload.
/// </summary>
[StateInfoAttribute()]
public class  Rel_Record_Record  : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType  , System.ICloneable, System.IEquatable<Rel_Record_Record>
{

    
     public BaseSource Source
    {
        get;set;
    }
     public StfTime StfTime
    {
        get;set;
    }
     public QuamemexTimeCode TimeCode
    {
        get;set;
    }
    /// <summary>
    /// Child record id; its Bound is 60, wider than the 40 used for the other relation ids in this
    /// file.
    /// </summary>
    [Key()]
    [Bound(60)]
     public string RecordId
    {
        get;set;
    } = string.Empty;
    /// <summary>
    /// Parent record id, also bounded at 60; the key needs both ids.
    /// </summary>
    [Key()]
    [Bound(60)]
     public string ParentRecordId
    {
        get;set;
    } = string.Empty;


    /**
     * <summary>Creates a concrete instance.</summary>
     */
    public Rel_Record_Record()
    {
        // ctor
        unchecked
        {
            // Both ids already hold string.Empty, so only the header is created.
            this.Source = (BaseSource)(new BaseSource());
            this.StfTime = (StfTime)(new StfTime());
            this.TimeCode = (QuamemexTimeCode)(new QuamemexTimeCode());
        }
    }
    /**
     * <summary>Creates a concrete instance having the specified
     * values.</summary>
     */
    public Rel_Record_Record(
        BaseSource Source,
        StfTime StfTime,
        QuamemexTimeCode TimeCode,
        string RecordId,
        string ParentRecordId
    )
    {
        // Assigns all five values as given; header objects stay shared with the caller.
        unchecked
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.RecordId = RecordId;
            this.ParentRecordId = ParentRecordId;
        }
        // ctor
    }
    /**
     * <summary>Creates a concrete instance having the same values as
     * the specified instance.</summary>
     */
    public Rel_Record_Record(Rel_Record_Record other)
    {
        // Returns before copying when the source is null.
        if (other == null) {
            return;
        }
        // ctor
        unchecked {
            // Builds new header objects from other's, so changing the copy's header does not reach
            // the original.
            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.RecordId = other.RecordId;
            this.ParentRecordId = other.ParentRecordId;
        }
    }

    /**
     * <summary>Creates and returns a copy of this instance.</summary>
     */
    public object Clone() {
        return new Rel_Record_Record(this);
    }

    /// <summary>
    /// Hash over the header and both record ids, matching Equals.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            var hash = new System.HashCode();
            hash.Add(this.Source);
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.RecordId);
            hash.Add(this.ParentRecordId);
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Equal only when the header and both record ids match; as with the other relations, swapping
    /// child and parent gives a different link.
    /// </summary>
    public bool Equals(Rel_Record_Record other) {
        if (other == null) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return
            this.Source.Equals(other.Source) &&
            this.StfTime.Equals(other.StfTime) &&
            this.TimeCode.Equals(other.TimeCode) &&
            this.RecordId.Equals(other.RecordId) &&
            this.ParentRecordId.Equals(other.ParentRecordId);
    }

    /// <summary>
    /// Converts through as, so null and other types compare as false.
    /// </summary>
    public override bool Equals(object obj) {
        return Equals(obj as Rel_Record_Record);
    }

    public override string ToString() {
        // Text form comes from the Rel_Record_RecordSupport singleton.
        return Rel_Record_RecordSupport.Instance.ToString(this);
    }

}
}
