/*
 * Holds one tournament node record: a key TournamentNodeId, type, status and medal enums,
 * start-end dates, a bracket, several codes and names, an optional attendance, and BaseExtension
 * details beside Source, StfTime and TimeCode. The default constructor allocates Source, StfTime,
 * TimeCode, Name and an empty detail sequence and sets the enums to UNDEFINED, leaving the
 * optional objects null. The copy constructor and Clone rebuild nested objects and each detail,
 * guarding the optional ones against null. Equals compares required members with instance Equals
 * and optional ones with object.Equals, then the details in order, and GetHashCode hashes only the
 * detail count.
 */
namespace DradeZa.Feed.ServiceContract
{

using Omg.Types;
using Renlarex.Types;

[Renlarex.Types.StateInfo()]
public class TournamentNode
: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
, global::System.ICloneable
, global::System.IEquatable<DradeZa.Feed.ServiceContract.TournamentNode> 
{

/* ---------------------------------------------------------------- */
/* Fields :                                                         */
/* ---------------------------------------------------------------- */


    private BaseSource _Source;


    private StfTime _StfTime;


    private QuamemexTimeCode _TimeCode;


    private string _TournamentNodeId= string.Empty;


    /// <summary>
    /// Type, Status and Medal are enum values set to UNDEFINED by the default constructor.
    /// </summary>
    private TournamentNodeTypeKind _Type;


    private TournamentNodeStatusKind _Status;


    /// <summary>
    /// ScheduledDate and ActualDate share the BaseStartEndDate type; each is optional and null by
    /// default.
    /// </summary>
    private BaseStartEndDate _ScheduledDate;


    private string _StartCode;


    private BaseStartEndDate _ActualDate;


    private BaseBracket _Bracket;


    private string _Code;


    /// <summary>
    /// Besides the key, Extra is the one string not marked Optional; it starts as string.Empty
    /// because Equals calls instance Equals on it.
    /// </summary>
    private string _Extra= string.Empty;


    private BaseFormattedName _Name;


    /// <summary>
    /// Here FormattedName is an optional BaseItemNamesList, not the BaseNamesList that Team uses,
    /// and the default constructor does not allocate it.
    /// </summary>
    private BaseItemNamesList _FormattedName;


    private BaseCompleteResultMedalKind _Medal;


    private string _LeadIn;


    private string _Class;


    private string _FederationCode;


    private string _ResultSystemCode;


    /// <summary>
    /// Attendance is a nullable int: null means no figure, while 0 is a distinct, present value.
    /// </summary>
    private int? _Attendance;


    private Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseExtension> _Details;

/* ---------------------------------------------------------------- */
/* Constructors :                                                   */
/* ---------------------------------------------------------------- */
/// <summary>
/// Default Constructor
/// </summary>

public TournamentNode()
{
    // Only object members without the Optional marking are allocated; the optional dates, bracket
    // and formatted name stay null, which the copy constructor and Equals account for.
    this._Source = new global::DradeZa.Feed.ServiceContract.BaseSource();
    this._StfTime = new global::DradeZa.Feed.ServiceContract.StfTime();
    this._TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode();
    this._Type = global::DradeZa.Feed.ServiceContract.TournamentNodeTypeKind.UNDEFINED;
    this._Status = global::DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.UNDEFINED;
    this._Name = new global::DradeZa.Feed.ServiceContract.BaseFormattedName();
    this._Medal = global::DradeZa.Feed.ServiceContract.BaseCompleteResultMedalKind.UNDEFINED;
    this._Details = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseExtension>();
}
/// <summary>
/// Constructor from all members
///<param name="Source"> Instantiated from parameters</param>
///<param name="StfTime"> Instantiated from parameters</param>
///<param name="TimeCode"> Instantiated from parameters</param>
///<param name="TournamentNodeId"> Instantiated from parameters</param>
///<param name="Type"> Instantiated from parameters</param>
///<param name="Status"> Instantiated from parameters</param>
///<param name="ScheduledDate"> Instantiated from parameters</param>
///<param name="StartCode"> Instantiated from parameters</param>
///<param name="ActualDate"> Instantiated from parameters</param>
///<param name="Bracket"> Instantiated from parameters</param>
///<param name="Code"> Instantiated from parameters</param>
///<param name="Extra"> Instantiated from parameters</param>
///<param name="Name"> Instantiated from parameters</param>
///<param name="FormattedName"> Instantiated from parameters</param>
///<param name="Medal"> Instantiated from parameters</param>
///<param name="LeadIn"> Instantiated from parameters</param>
///<param name="Class"> Instantiated from parameters</param>
///<param name="FederationCode"> Instantiated from parameters</param>
///<param name="ResultSystemCode"> Instantiated from parameters</param>
///<param name="Attendance"> Instantiated from parameters</param>
///<param name="Details"> Instantiated from parameters</param>
/// </summary>

public TournamentNode(global::DradeZa.Feed.ServiceContract.BaseSource Source, global::DradeZa.Feed.ServiceContract.StfTime StfTime, global::DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, global::DradeZa.Feed.ServiceContract.TournamentNodeTypeKind Type, global::DradeZa.Feed.ServiceContract.TournamentNodeStatusKind Status, global::DradeZa.Feed.ServiceContract.BaseStartEndDate ScheduledDate, string StartCode, global::DradeZa.Feed.ServiceContract.BaseStartEndDate ActualDate, global::DradeZa.Feed.ServiceContract.BaseBracket Bracket, string Code, string Extra, global::DradeZa.Feed.ServiceContract.BaseFormattedName Name, global::DradeZa.Feed.ServiceContract.BaseItemNamesList FormattedName, global::DradeZa.Feed.ServiceContract.BaseCompleteResultMedalKind Medal, string LeadIn, string Class, string FederationCode, string ResultSystemCode, int? Attendance, Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseExtension> Details)
{
    // Values are stored as given, with nested objects shared with the caller.
    this.Source = Source;
    this.StfTime = StfTime;
    this.TimeCode = TimeCode;
    this.TournamentNodeId = TournamentNodeId;
    this.Type = Type;
    this.Status = Status;
    this.ScheduledDate = ScheduledDate;
    this.StartCode = StartCode;
    this.ActualDate = ActualDate;
    this.Bracket = Bracket;
    this.Code = Code;
    this.Extra = Extra;
    this.Name = Name;
    this.FormattedName = FormattedName;
    this.Medal = Medal;
    this.LeadIn = LeadIn;
    this.Class = Class;
    this.FederationCode = FederationCode;
    this.ResultSystemCode = ResultSystemCode;
    this.Attendance = Attendance;
    // Details is kept as the caller's own sequence object; Equals and GetHashCode expect it to be
    // non-null.
    this._Details = Details;
}
/// <summary>
/// Copy Constructor
///<param name="other"> Object to copy from</param>
/// </summary>

public TournamentNode(DradeZa.Feed.ServiceContract.TournamentNode other)
{
    // A null source returns at once: TournamentNodeId and Extra keep string.Empty, the enums keep
    // their default values because only the default constructor sets UNDEFINED, and every object
    // member stays null.
    if (other == null) {
        return ;
    }
    this.Source = new global::DradeZa.Feed.ServiceContract.BaseSource(other.Source);
    this.StfTime = new global::DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
    this.TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
    this.TournamentNodeId = other.TournamentNodeId;
    this.Type = other.Type;
    this.Status = other.Status;
    // Each optional object is copied only when the source has one, so absent dates, bracket or
    // formatted name stay null in the copy.
    if (other.ScheduledDate != null) {
        this.ScheduledDate = new global::DradeZa.Feed.ServiceContract.BaseStartEndDate(other.ScheduledDate);
    }
    this.StartCode = other.StartCode;
    if (other.ActualDate != null) {
        this.ActualDate = new global::DradeZa.Feed.ServiceContract.BaseStartEndDate(other.ActualDate);
    }
    if (other.Bracket != null) {
        this.Bracket = new global::DradeZa.Feed.ServiceContract.BaseBracket(other.Bracket);
    }
    this.Code = other.Code;
    this.Extra = other.Extra;
    // Name has no null guard and goes through its copy constructor.
    this.Name = new global::DradeZa.Feed.ServiceContract.BaseFormattedName(other.Name);
    if (other.FormattedName != null) {
        this.FormattedName = new global::DradeZa.Feed.ServiceContract.BaseItemNamesList(other.FormattedName);
    }
    this.Medal = other.Medal;
    this.LeadIn = other.LeadIn;
    this.Class = other.Class;
    this.FederationCode = other.FederationCode;
    this.ResultSystemCode = other.ResultSystemCode;
    // Attendance is a value, so its number, or null, is copied directly.
    this.Attendance = other.Attendance;
    // Each BaseExtension passes in order through its copy constructor into a new Sequence, so the
    // copy holds separate detail objects.
    this._Details = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseExtension>(System.Linq.Enumerable.Select(other.Details, (element) => (new global::DradeZa.Feed.ServiceContract.BaseExtension(element))));
}
/// <summary>
/// Clone function, implements System.ICloneable
/// </summary>
public object Clone()
{
    return new DradeZa.Feed.ServiceContract.TournamentNode(this);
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
    // Formatting is handed to the shared TournamentNodeSupport.Instance object.
    return global::DradeZa.Feed.ServiceContract.TournamentNodeSupport.Instance.ToString(this);
}
/* ---------------------------------------------------------------- */
/* GetHashCode :                                                    */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.GetHashCode()
/// </summary>
public override int GetHashCode()
{

    // Twenty members plus the detail count go in, in Equals order, and null optional members still
    // add to the hash.
    System.HashCode hashCode = default;
    hashCode.Add(this._Source);
    hashCode.Add(this._StfTime);
    hashCode.Add(this._TimeCode);
    hashCode.Add(this._TournamentNodeId);
    hashCode.Add(this._Type);
    hashCode.Add(this._Status);
    hashCode.Add(this._ScheduledDate);
    hashCode.Add(this._StartCode);
    hashCode.Add(this._ActualDate);
    hashCode.Add(this._Bracket);
    hashCode.Add(this._Code);
    hashCode.Add(this._Extra);
    hashCode.Add(this._Name);
    hashCode.Add(this._FormattedName);
    hashCode.Add(this._Medal);
    hashCode.Add(this._LeadIn);
    hashCode.Add(this._Class);
    hashCode.Add(this._FederationCode);
    hashCode.Add(this._ResultSystemCode);
    hashCode.Add(this._Attendance);
    // Only the detail count is hashed, so nodes holding two different extensions each share this
    // part of the hash and are told apart by SequenceEqual in Equals.
    hashCode.Add(this._Details.Count);
    return hashCode.ToHashCode();
}
/* ---------------------------------------------------------------- */
/* Equals (object) :                                                */
/* ---------------------------------------------------------------- */
/// <summary>
/// Implementation of System.IEquatable
/// </summary>
public bool Equals(DradeZa.Feed.ServiceContract.TournamentNode other)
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
    if (!this._TournamentNodeId.Equals(other._TournamentNodeId))
        return false;
    // Enum members compare by value, so UNDEFINED on one side and a set value on the other is a
    // mismatch.
    if (!this._Type.Equals(other._Type))
        return false;
    if (!this._Status.Equals(other._Status))
        return false;
    // Optional members use object.Equals, which accepts null: two missing dates match, while one
    // missing date does not.
    if (!object.Equals(this._ScheduledDate, other._ScheduledDate)) {
        return false;
    }
    if (!object.Equals(this._StartCode, other._StartCode)) {
        return false;
    }
    if (!object.Equals(this._ActualDate, other._ActualDate)) {
        return false;
    }
    if (!object.Equals(this._Bracket, other._Bracket)) {
        return false;
    }
    if (!object.Equals(this._Code, other._Code)) {
        return false;
    }
    // Extra is compared with instance Equals, so it must be non-null on this object.
    if (!this._Extra.Equals(other._Extra))
        return false;
    if (!this._Name.Equals(other._Name))
        return false;
    if (!object.Equals(this._FormattedName, other._FormattedName)) {
        return false;
    }
    if (!this._Medal.Equals(other._Medal))
        return false;
    if (!object.Equals(this._LeadIn, other._LeadIn)) {
        return false;
    }
    if (!object.Equals(this._Class, other._Class)) {
        return false;
    }
    if (!object.Equals(this._FederationCode, other._FederationCode)) {
        return false;
    }
    if (!object.Equals(this._ResultSystemCode, other._ResultSystemCode)) {
        return false;
    }
    // object.Equals on the boxed nullable ints makes null equal null and 500 equal 500, while null
    // against 0 is unequal.
    if (!object.Equals(this._Attendance, other._Attendance)) {
        return false;
    }
    // Details must match element by element in the same order for the nodes to be equal.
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
    return Equals(obj as DradeZa.Feed.ServiceContract.TournamentNode);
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
/// Property TournamentNodeId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(80)]
public string TournamentNodeId
{
    get {
        return this._TournamentNodeId;
    }
    set {
        this._TournamentNodeId = value;
    }
}
/// <summary>
/// Property Type
/// </summary>
public TournamentNodeTypeKind Type
{
    get {
        return this._Type;
    }
    set {
        this._Type = value;
    }
}
/// <summary>
/// Property Status
/// </summary>
public TournamentNodeStatusKind Status
{
    get {
        return this._Status;
    }
    set {
        this._Status = value;
    }
}
/// <summary>
/// Property ScheduledDate
/// </summary>
[Omg.Types.Optional]
public BaseStartEndDate ScheduledDate
{
    get {
        return this._ScheduledDate;
    }
    set {
        this._ScheduledDate = value;
    }
}
/// <summary>
/// Property StartCode
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(10)]
public string StartCode
{
    get {
        return this._StartCode;
    }
    set {
        this._StartCode = value;
    }
}
/// <summary>
/// Property ActualDate
/// </summary>
[Omg.Types.Optional]
public BaseStartEndDate ActualDate
{
    get {
        return this._ActualDate;
    }
    set {
        this._ActualDate = value;
    }
}
/// <summary>
/// Property Bracket
/// </summary>
[Omg.Types.Optional]
public BaseBracket Bracket
{
    get {
        return this._Bracket;
    }
    set {
        this._Bracket = value;
    }
}
/// <summary>
/// Property Code
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(20)]
public string Code
{
    get {
        return this._Code;
    }
    set {
        this._Code = value;
    }
}
/// <summary>
/// Property Extra
/// </summary>
[Omg.Types.Bound(1)]
public string Extra
{
    get {
        return this._Extra;
    }
    set {
        // The Bound(1) attribute is metadata only; this setter stores any string, longer ones or
        // null included.
        this._Extra = value;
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
[Omg.Types.Optional]
public BaseItemNamesList FormattedName
{
    get {
        return this._FormattedName;
    }
    set {
        this._FormattedName = value;
    }
}
/// <summary>
/// Property Medal
/// </summary>
public BaseCompleteResultMedalKind Medal
{
    get {
        return this._Medal;
    }
    set {
        this._Medal = value;
    }
}
/// <summary>
/// Property LeadIn
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(10)]
public string LeadIn
{
    get {
        return this._LeadIn;
    }
    set {
        this._LeadIn = value;
    }
}
/// <summary>
/// Property Class
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(10)]
public string Class
{
    get {
        return this._Class;
    }
    set {
        this._Class = value;
    }
}
/// <summary>
/// Property FederationCode
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(32)]
public string FederationCode
{
    get {
        return this._FederationCode;
    }
    set {
        this._FederationCode = value;
    }
}
/// <summary>
/// Property ResultSystemCode
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(34)]
public string ResultSystemCode
{
    get {
        return this._ResultSystemCode;
    }
    set {
        this._ResultSystemCode = value;
    }
}
/// <summary>
/// Property Attendance
/// </summary>
[Omg.Types.Optional]
public System.Nullable<global::System.Int32> Attendance
{
    get {
        return this._Attendance;
    }
    set {
        this._Attendance = value;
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

} // TournamentNode

}
