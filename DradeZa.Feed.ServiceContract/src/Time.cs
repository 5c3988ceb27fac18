/*
 * Holds one time record for a participant, keyed by tournament node, participant, item number and
 * type. It has a required running time and an optional stopped time, time code, reference
 * participant and leader participant. Unlike the other records here, the default constructor
 * leaves TimeCode and StoppedTime null, and the copy constructor copies those two only when the
 * source has them. Equals uses object.Equals for each optional member, so two absent members
 * compare equal. There is no sequence, so GetHashCode mixes every member directly.
 */
namespace DradeZa.Feed.ServiceContract
{

using Omg.Types;
using Renlarex.Types;

[Renlarex.Types.RealTime()]
public class Time
: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
, global::System.ICloneable
, global::System.IEquatable<DradeZa.Feed.ServiceContract.Time> 
{

/* ---------------------------------------------------------------- */
/* Fields :                                                         */
/* ---------------------------------------------------------------- */


    private BaseSource _Source;


    private StfTime _StfTime;


    private QuamemexTimeCode _TimeCode;


    private string _TournamentNodeId= string.Empty;


    private string _ParticipantId= string.Empty;


    /// <summary>
    /// ItemId is a plain int key, so a default-built record has item 0 and there is no null case
    /// for it.
    /// </summary>
    private int _ItemId;


    private BaseRunningTime _RunningTime;


    private BaseRunningTime _StoppedTime;


    private string _TypeId= string.Empty;


    /// <summary>
    /// The two participant references have no initializer and stay null until set, in line with
    /// their Optional marking.
    /// </summary>
    private string _ReferenceParticipantId;


    private string _LeaderParticipantId;

/* ---------------------------------------------------------------- */
/* Constructors :                                                   */
/* ---------------------------------------------------------------- */
/// <summary>
/// Default Constructor
/// </summary>

public Time()
{
    // Only Source, StfTime and RunningTime are allocated; TimeCode and StoppedTime start null, and
    // the copy constructor and Equals check for that.
    this._Source = new global::DradeZa.Feed.ServiceContract.BaseSource();
    this._StfTime = new global::DradeZa.Feed.ServiceContract.StfTime();
    this._RunningTime = new global::DradeZa.Feed.ServiceContract.BaseRunningTime();
}
/// <summary>
/// Constructor from all members
///<param name="Source"> Instantiated from parameters</param>
///<param name="StfTime"> Instantiated from parameters</param>
///<param name="TimeCode"> Instantiated from parameters</param>
///<param name="TournamentNodeId"> Instantiated from parameters</param>
///<param name="ParticipantId"> Instantiated from parameters</param>
///<param name="ItemId"> Instantiated from parameters</param>
///<param name="RunningTime"> Instantiated from parameters</param>
///<param name="StoppedTime"> Instantiated from parameters</param>
///<param name="TypeId"> Instantiated from parameters</param>
///<param name="ReferenceParticipantId"> Instantiated from parameters</param>
///<param name="LeaderParticipantId"> Instantiated from parameters</param>
/// </summary>

public Time(global::DradeZa.Feed.ServiceContract.BaseSource Source, global::DradeZa.Feed.ServiceContract.StfTime StfTime, global::DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, string ParticipantId, int ItemId, global::DradeZa.Feed.ServiceContract.BaseRunningTime RunningTime, global::DradeZa.Feed.ServiceContract.BaseRunningTime StoppedTime, string TypeId, string ReferenceParticipantId, string LeaderParticipantId)
{
    // Values are stored as given, with nested objects shared with the caller.
    this.Source = Source;
    this.StfTime = StfTime;
    this.TimeCode = TimeCode;
    this.TournamentNodeId = TournamentNodeId;
    this.ParticipantId = ParticipantId;
    this.ItemId = ItemId;
    this.RunningTime = RunningTime;
    this.StoppedTime = StoppedTime;
    this.TypeId = TypeId;
    this.ReferenceParticipantId = ReferenceParticipantId;
    this.LeaderParticipantId = LeaderParticipantId;
}
/// <summary>
/// Copy Constructor
///<param name="other"> Object to copy from</param>
/// </summary>

public Time(DradeZa.Feed.ServiceContract.Time other)
{
    // A null source returns before any assignment, leaving the string keys empty, ItemId at 0 and
    // every object member null.
    if (other == null) {
        return ;
    }
    this.Source = new global::DradeZa.Feed.ServiceContract.BaseSource(other.Source);
    this.StfTime = new global::DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
    // TimeCode is copied only when present, so a null time code in the source stays null in the
    // copy instead of reaching the copy constructor.
    if (other.TimeCode != null) {
        this.TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
    }
    this.TournamentNodeId = other.TournamentNodeId;
    this.ParticipantId = other.ParticipantId;
    this.ItemId = other.ItemId;
    // RunningTime has no null guard and goes straight to its copy constructor, unlike StoppedTime
    // just below.
    this.RunningTime = new global::DradeZa.Feed.ServiceContract.BaseRunningTime(other.RunningTime);
    if (other.StoppedTime != null) {
        this.StoppedTime = new global::DradeZa.Feed.ServiceContract.BaseRunningTime(other.StoppedTime);
    }
    this.TypeId = other.TypeId;
    this.ReferenceParticipantId = other.ReferenceParticipantId;
    this.LeaderParticipantId = other.LeaderParticipantId;
}
/// <summary>
/// Clone function, implements System.ICloneable
/// </summary>
public object Clone()
{
    // Clone returns the copy constructor's result as object.
    return new DradeZa.Feed.ServiceContract.Time(this);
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
    return global::DradeZa.Feed.ServiceContract.TimeSupport.Instance.ToString(this);
}
/* ---------------------------------------------------------------- */
/* GetHashCode :                                                    */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.GetHashCode()
/// </summary>
public override int GetHashCode()
{

    // All eleven members are mixed in, in Equals order, and HashCode.Add accepts the optional
    // members when they are null.
    System.HashCode hashCode = default;
    hashCode.Add(this._Source);
    hashCode.Add(this._StfTime);
    hashCode.Add(this._TimeCode);
    hashCode.Add(this._TournamentNodeId);
    hashCode.Add(this._ParticipantId);
    hashCode.Add(this._ItemId);
    hashCode.Add(this._RunningTime);
    hashCode.Add(this._StoppedTime);
    hashCode.Add(this._TypeId);
    hashCode.Add(this._ReferenceParticipantId);
    hashCode.Add(this._LeaderParticipantId);
    return hashCode.ToHashCode();
}
/* ---------------------------------------------------------------- */
/* Equals (object) :                                                */
/* ---------------------------------------------------------------- */
/// <summary>
/// Implementation of System.IEquatable
/// </summary>
public bool Equals(DradeZa.Feed.ServiceContract.Time other)
{
    if (other == null) {
        return false;
    }
    if (object.ReferenceEquals(this, other)) {
        return true;
    }
    if (!this._Source.Equals(other._Source))
        return false;
    if (!this._StfTime.Equals(other._StfTime))
        return false;
    // TimeCode is optional, so object.Equals treats a pair of nulls as equal and a null against a
    // value as unequal.
    if (!object.Equals(this._TimeCode, other._TimeCode)) {
        return false;
    }
    if (!this._TournamentNodeId.Equals(other._TournamentNodeId))
        return false;
    if (!this._ParticipantId.Equals(other._ParticipantId))
        return false;
    // ItemId compares by value: items 3 and 3 match, while 3 and 4 end the comparison with false.
    if (!this._ItemId.Equals(other._ItemId))
        return false;
    // RunningTime uses instance Equals and must be non-null on this object.
    if (!this._RunningTime.Equals(other._RunningTime))
        return false;
    if (!object.Equals(this._StoppedTime, other._StoppedTime)) {
        return false;
    }
    if (!this._TypeId.Equals(other._TypeId))
        return false;
    // The participant ids are optional strings; object.Equals compares them by content when both
    // are set and matches two nulls.
    if (!object.Equals(this._ReferenceParticipantId, other._ReferenceParticipantId)) {
        return false;
    }
    if (!object.Equals(this._LeaderParticipantId, other._LeaderParticipantId)) {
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
    return Equals(obj as DradeZa.Feed.ServiceContract.Time);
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
[Omg.Types.Optional]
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
/// Property ParticipantId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(40)]
public string ParticipantId
{
    get {
        return this._ParticipantId;
    }
    set {
        this._ParticipantId = value;
    }
}
/// <summary>
/// Property ItemId
/// </summary>
[Omg.Types.Key]
public int ItemId
{
    get {
        return this._ItemId;
    }
    set {
        this._ItemId = value;
    }
}
/// <summary>
/// Property RunningTime
/// </summary>
public BaseRunningTime RunningTime
{
    get {
        return this._RunningTime;
    }
    set {
        this._RunningTime = value;
    }
}
/// <summary>
/// Property StoppedTime
/// </summary>
[Omg.Types.Optional]
public BaseRunningTime StoppedTime
{
    get {
        return this._StoppedTime;
    }
    // Setting null puts the record back in the no-stopped-time state, which the copy constructor
    // and Equals both handle.
    set {
        this._StoppedTime = value;
    }
}
/// <summary>
/// Property TypeId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(20)]
public string TypeId
{
    get {
        return this._TypeId;
    }
    set {
        this._TypeId = value;
    }
}
/// <summary>
/// Property ReferenceParticipantId
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(40)]
public string ReferenceParticipantId
{
    get {
        return this._ReferenceParticipantId;
    }
    set {
        this._ReferenceParticipantId = value;
    }
}
/// <summary>
/// Property LeaderParticipantId
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(40)]
public string LeaderParticipantId
{
    get {
        return this._LeaderParticipantId;
    }
    set {
        this._LeaderParticipantId = value;
    }
}

} // Time

}
