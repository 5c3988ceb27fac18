/*
 * Carries a timestamp as a long together with a validity flag. Statistic, Team, Time and
 * TournamentNode each hold one and copy it through the copy constructor here. Both members are
 * value types, so copies share nothing, and Equals and GetHashCode work on the two values
 * directly.
 */
namespace DradeZa.Feed.ServiceContract
{

using Omg.Types;
using Renlarex.Types;

public class StfTime
: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
, global::System.ICloneable
, global::System.IEquatable<DradeZa.Feed.ServiceContract.StfTime> 
{

/* ---------------------------------------------------------------- */
/* Fields :                                                         */
/* ---------------------------------------------------------------- */


    private long _TimeStampUTC;


    /// <summary>
    /// Nothing here ties the flag to the timestamp; IsValid can be true or false whatever
    /// TimeStampUTC holds, including 0.
    /// </summary>
    private bool _IsValid;

/* ---------------------------------------------------------------- */
/* Constructors :                                                   */
/* ---------------------------------------------------------------- */
/// <summary>
/// Default Constructor
/// </summary>

public StfTime()
{
}
/// <summary>
/// Constructor from all members
///<param name="TimeStampUTC"> Instantiated from parameters</param>
///<param name="IsValid"> Instantiated from parameters</param>
/// </summary>

public StfTime(long TimeStampUTC, bool IsValid)
{
    // Both values are stored as given, with no range check, so negative timestamps are accepted.
    this.TimeStampUTC = TimeStampUTC;
    this.IsValid = IsValid;
}
/// <summary>
/// Copy Constructor
///<param name="other"> Object to copy from</param>
/// </summary>

public StfTime(DradeZa.Feed.ServiceContract.StfTime other)
{
    // A null source returns early, leaving 0 and false, the same state as the default constructor.
    if (other == null) {
        return ;
    }
    this.TimeStampUTC = other.TimeStampUTC;
    this.IsValid = other.IsValid;
}
/// <summary>
/// Clone function, implements System.ICloneable
/// </summary>
public object Clone()
{
    // Clone goes through the copy constructor, and with only value fields the result is fully
    // independent of this object.
    return new DradeZa.Feed.ServiceContract.StfTime(this);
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
    return global::DradeZa.Feed.ServiceContract.StfTimeSupport.Instance.ToString(this);
}
/* ---------------------------------------------------------------- */
/* GetHashCode :                                                    */
/* ---------------------------------------------------------------- */
/// <summary>
/// Override of System.Object.GetHashCode()
/// </summary>
public override int GetHashCode()
{
    System.HashCode hashCode = default;
    // Both fields feed the hash in the order Equals compares them, so equal pairs such as (1000,
    // true) and (1000, true) always hash the same.
    hashCode.Add(this._TimeStampUTC);
    hashCode.Add(this._IsValid);
    return hashCode.ToHashCode();
}
/* ---------------------------------------------------------------- */
/* Equals (object) :                                                */
/* ---------------------------------------------------------------- */
/// <summary>
/// Implementation of System.IEquatable
/// </summary>
public bool Equals(DradeZa.Feed.ServiceContract.StfTime other)
{
    if (other == null) {
        return false;
    }
    if (object.ReferenceEquals(this, other)) {
        return true;
    }
    // The timestamp is checked first: (1000, true) against (1000, false) passes here and then
    // fails on IsValid.
    if (!this._TimeStampUTC.Equals(other._TimeStampUTC))
        return false;
    if (!this._IsValid.Equals(other._IsValid))
        return false;
    return true;
}
/// <summary>
/// Override of System.Object.Equals()
/// </summary>
public override bool Equals(object obj)
{
    // Any object that is not an StfTime becomes null through as and compares unequal.
    return Equals(obj as DradeZa.Feed.ServiceContract.StfTime);
}
#endregion // Operators

/* ---------------------------------------------------------------- */
/* Public Properties :                                              */
/* ---------------------------------------------------------------- */

/// <summary>
/// Property TimeStampUTC
/// </summary>
public long TimeStampUTC
{
    get {
        return this._TimeStampUTC;
    }
    set {
        this._TimeStampUTC = value;
    }
}
/// <summary>
/// Property IsValid
/// </summary>
public bool IsValid
{
    get {
        return this._IsValid;
    }
    set {
        this._IsValid = value;
    }
}

} // StfTime

}
