/*
 * Holds one statistic record as a mutable data object, keyed by tournament node, team, category,
 * type, code and modifier, with an optional name and rule and a sequence of BaseStat entries. It
 * also carries the Source, StfTime and TimeCode members that the other records here share. The
 * default constructor allocates every nested object and an empty sequence, while the all-members
 * constructor keeps the caller's references. The copy constructor and Clone rebuild nested objects
 * and each BaseStat through their copy constructors. Equals compares member by member and then the
 * stats in order, and GetHashCode mixes the same members but only the stat count.
 */
namespace DradeZa.Feed.ServiceContract
{

using Omg.Types;
using Renlarex.Types;

[Renlarex.Types.StateInfo()]
public class Statistic
: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
, global::System.ICloneable
, global::System.IEquatable<DradeZa.Feed.ServiceContract.Statistic> 
{

/* ---------------------------------------------------------------- */
/* Fields :                                                         */
/* ---------------------------------------------------------------- */


    private BaseSource _Source;


    private StfTime _StfTime;


    private QuamemexTimeCode _TimeCode;


    /// <summary>
    /// The key strings start as string.Empty rather than null because Equals calls instance Equals
    /// on them; Name and Rule have no initializer and stay null until set.
    /// </summary>
    private string _TournamentNodeId= string.Empty;


    private string _TeamId= string.Empty;


    private string _CategoryId= string.Empty;


    private StatisticTypeIdKind _TypeId;


    private string _CodeId= string.Empty;


    private string _Name;


    private string _ModifierId= string.Empty;


    private string _Rule;


    /// <summary>
    /// _Stats has no setter, so once a constructor has run its reference stays fixed and the
    /// sequence is reached through the Stats getter.
    /// </summary>
    private Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseStat> _Stats;

/* ---------------------------------------------------------------- */
/* Constructors :                                                   */
/* ---------------------------------------------------------------- */
/// <summary>
/// Default Constructor
/// </summary>

public Statistic()
{
    // Every nested object and the empty sequence are created here so that Equals, GetHashCode and
    // the copy constructor can dereference them on a default-built instance without null checks.
    this._Source = new global::DradeZa.Feed.ServiceContract.BaseSource();
    this._StfTime = new global::DradeZa.Feed.ServiceContract.StfTime();
    this._TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode();
    this._TypeId = global::DradeZa.Feed.ServiceContract.StatisticTypeIdKind.UNDEFINED;
    this._Stats = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseStat>();
}
/// <summary>
/// Constructor from all members
///<param name="Source"> Instantiated from parameters</param>
///<param name="StfTime"> Instantiated from parameters</param>
///<param name="TimeCode"> Instantiated from parameters</param>
///<param name="TournamentNodeId"> Instantiated from parameters</param>
///<param name="TeamId"> Instantiated from parameters</param>
///<param name="CategoryId"> Instantiated from parameters</param>
///<param name="TypeId"> Instantiated from parameters</param>
///<param name="CodeId"> Instantiated from parameters</param>
///<param name="Name"> Instantiated from parameters</param>
///<param name="ModifierId"> Instantiated from parameters</param>
///<param name="Rule"> Instantiated from parameters</param>
///<param name="Stats"> Instantiated from parameters</param>
/// </summary>

public Statistic(global::DradeZa.Feed.ServiceContract.BaseSource Source, global::DradeZa.Feed.ServiceContract.StfTime StfTime, global::DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, string TeamId, string CategoryId, global::DradeZa.Feed.ServiceContract.StatisticTypeIdKind TypeId, string CodeId, string Name, string ModifierId, string Rule, Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseStat> Stats)
{
    // Values go through the property setters, which store them unchanged, so nested objects passed
    // in are shared with the caller rather than copied.
    this.Source = Source;
    this.StfTime = StfTime;
    this.TimeCode = TimeCode;
    this.TournamentNodeId = TournamentNodeId;
    this.TeamId = TeamId;
    this.CategoryId = CategoryId;
    this.TypeId = TypeId;
    this.CodeId = CodeId;
    this.Name = Name;
    this.ModifierId = ModifierId;
    this.Rule = Rule;
    // The given sequence is stored by reference, so the caller and this object see the same
    // sequence; Equals and GetHashCode expect it to be non-null.
    this._Stats = Stats;
}
/// <summary>
/// Copy Constructor
///<param name="other"> Object to copy from</param>
/// </summary>

public Statistic(DradeZa.Feed.ServiceContract.Statistic other)
{
    // A null source returns before any assignment: the key strings keep string.Empty, but Source,
    // StfTime, TimeCode and _Stats stay null because the default constructor is not chained.
    if (other == null) {
        return ;
    }
    // Source, StfTime and TimeCode are rebuilt through their own copy constructors, so the copy
    // holds separate nested objects; strings are shared as references, and being immutable they
    // cannot change underneath either object.
    this.Source = new global::DradeZa.Feed.ServiceContract.BaseSource(other.Source);
    this.StfTime = new global::DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
    this.TimeCode = new global::DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
    this.TournamentNodeId = other.TournamentNodeId;
    this.TeamId = other.TeamId;
    this.CategoryId = other.CategoryId;
    this.TypeId = other.TypeId;
    this.CodeId = other.CodeId;
    this.Name = other.Name;
    this.ModifierId = other.ModifierId;
    this.Rule = other.Rule;
    // Select passes each BaseStat of other.Stats, in order, through its copy constructor, and the
    // results seed a new Sequence; a source with two stats gives a new sequence of two fresh
    // objects in the same order.
    this._Stats = new global::Renlarex.Types.Sequence<global::DradeZa.Feed.ServiceContract.BaseStat>(System.Linq.Enumerable.Select(other.Stats, (element) => (new global::DradeZa.Feed.ServiceContract.BaseStat(element))));
}
/// <summary>
/// Clone function, implements System.ICloneable
/// </summary>
public object Clone()
{
    // Clone delegates to the copy constructor and returns the result typed as object, as
    // ICloneable requires.
    return new DradeZa.Feed.ServiceContract.Statistic(this);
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
    // Text formatting is handed to the shared StatisticSupport.Instance object.
    return global::DradeZa.Feed.ServiceContract.StatisticSupport.Instance.ToString(this);
}
/* ---------------------------------------------------------------- */
/* GetHashCode :                                                    */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.GetHashCode()
/// </summary>
public override int GetHashCode()
{
    // Members are added in the same order Equals checks them; reordering these Add calls changes
    // the resulting hash values but not equality.
    System.HashCode hashCode = default;
    hashCode.Add(this._Source);
    hashCode.Add(this._StfTime);
    hashCode.Add(this._TimeCode);
    hashCode.Add(this._TournamentNodeId);
    hashCode.Add(this._TeamId);
    hashCode.Add(this._CategoryId);
    hashCode.Add(this._TypeId);
    hashCode.Add(this._CodeId);
    hashCode.Add(this._Name);
    hashCode.Add(this._ModifierId);
    hashCode.Add(this._Rule);
    // Only the number of stats is mixed in, not their contents. Two records that match elsewhere
    // and each hold three different stats hash alike yet compare unequal, which is allowed because
    // equal records always have equal counts.
    hashCode.Add(this._Stats.Count);
    return hashCode.ToHashCode();
}
/* ---------------------------------------------------------------- */
/* Equals (object) :                                                */
/* ---------------------------------------------------------------- */
/// <summary>
/// Implementation of System.IEquatable
/// </summary>
public bool Equals(DradeZa.Feed.ServiceContract.Statistic other)
{
    // The class declares no == operator, so this is a reference test, and a null argument is never
    // equal.
    if (other == null) {
        return false;
    }
    // The same instance short-circuits to true without visiting any member.
    if (object.ReferenceEquals(this, other)) {
        return true;
    }
    // Required members use instance Equals, so this object's Source, StfTime, TimeCode and key
    // strings must be non-null; the first mismatch returns false.
    if (!this._Source.Equals(other._Source))
        return false;
    if (!this._StfTime.Equals(other._StfTime))
        return false;
    if (!this._TimeCode.Equals(other._TimeCode))
        return false;
    if (!this._TournamentNodeId.Equals(other._TournamentNodeId))
        return false;
    if (!this._TeamId.Equals(other._TeamId))
        return false;
    if (!this._CategoryId.Equals(other._CategoryId))
        return false;
    if (!this._TypeId.Equals(other._TypeId))
        return false;
    if (!this._CodeId.Equals(other._CodeId))
        return false;
    // Name and Rule are optional and may be null, so object.Equals is used: two nulls compare
    // equal, and null against a value compares unequal.
    if (!object.Equals(this._Name, other._Name)) {
        return false;
    }
    if (!this._ModifierId.Equals(other._ModifierId))
        return false;
    if (!object.Equals(this._Rule, other._Rule)) {
        return false;
    }
    // SequenceEqual walks both sequences in step using the default equality of BaseStat, so the
    // same stats in a different order, or one extra stat, make the records unequal.
    if (!System.Linq.Enumerable.SequenceEqual(this._Stats, other._Stats)) {
        return false;
    }
    return true;
}
/// <summary>
/// Override of System.Object.Equals()
/// </summary>
public override bool Equals(object obj)
{
    // A non-Statistic argument becomes null through as and so yields false.
    return Equals(obj as DradeZa.Feed.ServiceContract.Statistic);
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
        // The Key and Bound attributes are metadata only here; the setter stores any value,
        // including null or a longer string, without checking it.
        this._TournamentNodeId = value;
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
/// Property CategoryId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(20)]
public string CategoryId
{
    get {
        return this._CategoryId;
    }
    set {
        this._CategoryId = value;
    }
}
/// <summary>
/// Property TypeId
/// </summary>
[Omg.Types.Key]
public StatisticTypeIdKind TypeId
{
    get {
        return this._TypeId;
    }
    set {
        this._TypeId = value;
    }
}
/// <summary>
/// Property CodeId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(20)]
public string CodeId
{
    get {
        return this._CodeId;
    }
    set {
        this._CodeId = value;
    }
}
/// <summary>
/// Property Name
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(80)]
public string Name
{
    get {
        return this._Name;
    }
    set {
        this._Name = value;
    }
}
/// <summary>
/// Property ModifierId
/// </summary>
[Omg.Types.Key]
[Omg.Types.Bound(20)]
public string ModifierId
{
    get {
        return this._ModifierId;
    }
    set {
        this._ModifierId = value;
    }
}
/// <summary>
/// Property Rule
/// </summary>
[Omg.Types.Optional]
[Omg.Types.Bound(80)]
public string Rule
{
    get {
        return this._Rule;
    }
    set {
        this._Rule = value;
    }
}
/// <summary>
/// Property Stats
/// </summary>
public Omg.Types.ISequence<global::DradeZa.Feed.ServiceContract.BaseStat> Stats
{
    // Stats is get-only: callers work with the sequence instance this record holds, and replacing
    // it takes one of the constructors.
    get {
        return this._Stats;
    }
}

} // Statistic

}
