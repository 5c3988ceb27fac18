/*
 * Holds one team record: a key TeamId, a TeamType, structured and formatted names, an optional
 * current flag, and a sequence of BaseExtension details beside Source, StfTime and TimeCode. The
 * default constructor allocates every nested object and an empty detail sequence, which the copy
 * constructor, Equals and GetHashCode then rely on. The copy constructor and Clone rebuild each
 * nested object and each detail, whereas the all-members constructor keeps the caller's
 * references. Equality checks members one by one and then the details in order, and the hash uses
 * the same members but only the detail count.
 */
namespace DradeZa.Feed.ServiceContract
{

using Omg.Types;
using Renlarex.Types;

[Renlarex.Types.StateInfo()]
public class Team
: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
, global::System.ICloneable
, global::System.IEquatable<DradeZa.Feed.ServiceContract.Team> 
{

/* ---------------------------------------------------------------- */
/* Fields :                                                         */
/* ---------------------------------------------------------------- */


    private BaseSource _Source;


    private StfTime _StfTime;


    private QuamemexTimeCode _TimeCode;


    /// <summary>
    /// TeamId and TeamType start as string.Empty so that the instance Equals calls in Equals have a
    /// non-null receiver on default-built objects.
    /// </summary>
    private string _TeamId= string.Empty;


    private string _TeamType= string.Empty;


    private BaseFormattedName _Name;


    private BaseNamesList _FormattedName;


    /// <summary>
    /// This nullable bool has three states: true, false, or null when no value is present.
    /// </summary>
    private bool? _IsCurrent;


    private Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseExtension> _Details;

/* ---------------------------------------------------------------- */
/* Constructors :                                                   */
/* ---------------------------------------------------------------- */
/// <summary>
/// Default Constructor
/// </summary>

public Team()
{
    // Every object member is allocated here, while IsCurrent keeps its null default.
    this._Source = new global::DradeZa.Feed.ServiceContract.BaseSource();
    this._StfTime = new global::DradeZa.Feed.ServiceContract.StfTime();
    this._TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode();
    this._Name = new global::DradeZa.Feed.ServiceContract.BaseFormattedName();
    this._FormattedName = new global::DradeZa.Feed.ServiceContract.BaseNamesList();
    this._Details = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseExtension>();
}
/// <summary>
/// Constructor from all members
///<param name="Source"> Instantiated from parameters</param>
///<param name="StfTime"> Instantiated from parameters</param>
///<param name="TimeCode"> Instantiated from parameters</param>
///<param name="TeamId"> Instantiated from parameters</param>
///<param name="TeamType"> Instantiated from parameters</param>
///<param name="Name"> Instantiated from parameters</param>
///<param name="FormattedName"> Instantiated from parameters</param>
///<param name="IsCurrent"> Instantiated from parameters</param>
///<param name="Details"> Instantiated from parameters</param>
/// </summary>

public Team(global::DradeZa.Feed.ServiceContract.BaseSource Source, global::DradeZa.Feed.ServiceContract.StfTime StfTime, global::DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TeamId, string TeamType, global::DradeZa.Feed.ServiceContract.BaseFormattedName Name, global::DradeZa.Feed.ServiceContract.BaseNamesList FormattedName, bool? IsCurrent, Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseExtension> Details)
{
    this.Source = Source;
    this.StfTime = StfTime;
    this.TimeCode = TimeCode;
    this.TeamId = TeamId;
    this.TeamType = TeamType;
    this.Name = Name;
    this.FormattedName = FormattedName;
    this.IsCurrent = IsCurrent;
    // Details is stored as the same sequence object the caller passed, not a copy; Equals and
    // GetHashCode expect it to be non-null.
    this._Details = Details;
}
/// <summary>
/// Copy Constructor
///<param name="other"> Object to copy from</param>
/// </summary>

public Team(DradeZa.Feed.ServiceContract.Team other)
{
    // With a null source the constructor returns at once: the two strings keep string.Empty, while
    // Source, StfTime, TimeCode, Name, FormattedName and _Details stay null.
    if (other == null) {
        return ;
    }
    this.Source = new global::DradeZa.Feed.ServiceContract.BaseSource(other.Source);
    this.StfTime = new global::DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
    this.TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
    this.TeamId = other.TeamId;
    this.TeamType = other.TeamType;
    // Name and FormattedName have no null guard and are copied through their own copy
    // constructors.
    this.Name = new global::DradeZa.Feed.ServiceContract.BaseFormattedName(other.Name);
    this.FormattedName = new global::DradeZa.Feed.ServiceContract.BaseNamesList(other.FormattedName);
    // A nullable bool is a value, so assignment copies its state, null included.
    this.IsCurrent = other.IsCurrent;
    // Each BaseExtension in other.Details passes in order through its copy constructor, and the
    // results seed a new Sequence, so the copy and the source hold separate detail objects.
    this._Details = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseExtension>(System.Linq.Enumerable.Select(other.Details, (element) => (new global::DradeZa.Feed.ServiceContract.BaseExtension(element))));
}
/// <summary>
/// Clone function, implements System.ICloneable
/// </summary>
public object Clone()
{
    return new DradeZa.Feed.ServiceContract.Team(this);
}

/* ---------------------------------------------------------------- */
/* Operators :                                                      */
/* ---------------------------------------------------------------- */

#region Operators

/* ---------------------------------------------------------------- */
/* ToString :                                                       */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.ToString()
/// </summary>
public override string ToString()
{
    // Formatting is handed to the shared TeamSupport.Instance object.
    return global::DradeZa.Feed.ServiceContract.TeamSupport.Instance.ToString(this);
}
/* ---------------------------------------------------------------- */
/* GetHashCode :                                                    */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.GetHashCode()
/// </summary>
public override int GetHashCode()
{

    // Members are added in the order Equals checks them, and a null IsCurrent still contributes to
    // the hash.
    System.HashCode hashCode = default;
    hashCode.Add(this._Source);
    hashCode.Add(this._StfTime);
    hashCode.Add(this._TimeCode);
    hashCode.Add(this._TeamId);
    hashCode.Add(this._TeamType);
    hashCode.Add(this._Name);
    hashCode.Add(this._FormattedName);
    hashCode.Add(this._IsCurrent);
    // Only the detail count enters the hash, so teams that differ only in detail contents share a
    // hash; SequenceEqual in Equals still tells them apart.
    hashCode.Add(this._Details.Count);
    return hashCode.ToHashCode();
}
/* ---------------------------------------------------------------- */
/* Equals (object) :                                                */
/* ---------------------------------------------------------------- */
/// <summary>
/// Implementation of System.IEquatable
/// </summary>
public bool Equals(DradeZa.Feed.ServiceContract.Team other)
{
    if (other == null) {
        return false;
    }
    if (object.ReferenceEquals(this, other)) {
        return true;
    }
    // Required members use instance Equals and must be non-null on this object; the first
    // difference returns false.
    if (!this._Source.Equals(other._Source))
        return false;
    if (!this._StfTime.Equals(other._StfTime))
        return false;
    if (!this._TimeCode.Equals(other._TimeCode))
        return false;
    if (!this._TeamId.Equals(other._TeamId))
        return false;
    if (!this._TeamType.Equals(other._TeamType))
        return false;
    if (!this._Name.Equals(other._Name))
        return false;
    if (!this._FormattedName.Equals(other._FormattedName))
        return false;
    // object.Equals boxes both nullable values: null matches only null, and true matches only
    // true.
    if (!object.Equals(this._IsCurrent, other._IsCurrent)) {
        return false;
    }
    // Details must match element by element in the same order, so one extra or reordered extension
    // makes the teams unequal.
    if (!System.Linq.Enumerable.SequenceEqual(this._Details, other._Details)) {
        return false;
    }
    return true;
}
/// <summary>
/// Override of System.Object.Equals()
/// </summary>
public override bool Equals(object obj)
{
    // Arguments of other types become null through as and return false.
    return Equals(obj as DradeZa.Feed.ServiceContract.Team);
}
#endregion // Operators

/* ---------------------------------------------------------------- */
/* Public Properties :                                              */
/* ---------------------------------------------------------------- */

/// <summary>
/// Property Source
/// </summary>
public BaseSource Source
{
    get {
        return this._Source;
    }
    set {
        this._Source = value;
    }
}
/// <summary>
/// Property StfTime
/// </summary>
public StfTime StfTime
{
    get {
        return this._StfTime;
    }
    set {
        this._StfTime = value;
    }
}
/// <summary>
/// Property TimeCode
/// </summary>
public QuamemexTimeCode TimeCode
{
    get {
        return this._TimeCode;
    }
    set {
        this._TimeCode = value;
    }
}
/// <summary>
/// Property TeamId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(40)]
public string TeamId
{
    get {
        return this._TeamId;
    }
    set {
        this._TeamId = value;
    }
}
/// <summary>
/// Property TeamType
/// </summary>
[Omg.Types.Bound(10)]
public string TeamType
{
    get {
        return this._TeamType;
    }
    set {
        this._TeamType = value;
    }
}
/// <summary>
/// Property Name
/// </summary>
public BaseFormattedName Name
{
    get {
        return this._Name;
    }
    set {
        this._Name = value;
    }
}
/// <summary>
/// Property FormattedName
/// </summary>
public BaseNamesList FormattedName
{
    get {
        return this._FormattedName;
    }
    set {
        this._FormattedName = value;
    }
}
/// <summary>
/// Property IsCurrent
/// </summary>
[Omg.Types.Optional]
public System.Nullable<global::System.Boolean> IsCurrent
{
    get {
        return this._IsCurrent;
    }
    set {
        this._IsCurrent = value;
    }
}
/// <summary>
/// Property Details
/// </summary>
public Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseExtension> Details
{
    // Details has no setter, so the sequence reference is fixed once a constructor has run.
    get {
        return this._Details;
    }
}

} // Team

}
