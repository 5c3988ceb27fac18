/*
 * Holds three required strings and an extension list as a transportable data type with no key
 * members. The strings are a tournament node id, a flag with a bound of 3 characters, and a value.
 * The copy constructor and Clone rebuild each Details element, Equals compares all three strings
 * and the list in order, and the hash uses the strings and only the list's count.
 */
using System.Linq;

namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePrevious : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BasePrevious>
{
    /// <summary>
    /// All three strings start empty rather than null. Equals calls Equals on them without null
    /// checks, so a default instance can be compared.
    /// </summary>
    [Omg.Types.Bound(80)]
    public string TournamentNodeId { get; set; } = string.Empty;
    
    [Omg.Types.Bound(3)]
    public string WinnerLooserFlag { get; set; } = string.Empty;
    
    [Omg.Types.Bound(20)]
    public string Value { get; set; } = string.Empty;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1819", Justification = "Generated code")]
    public Omg.Types.ISequence<BaseExtension> Details
    {
        get;
    }
    
    #region Constructors
    
    /// <summary>
    /// Creates only the Details list; the strings are already set by their initialisers.
    /// </summary>
    public BasePrevious()
    {
        Details = new Renlarex.Types.Sequence<BaseExtension>();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1021", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S107", Justification = "Constructor with all member is desired here")]
    public BasePrevious(
        string TournamentNodeId,
        string WinnerLooserFlag,
        string Value,
        Omg.Types.ISequence<BaseExtension> Details)
    {
        this.TournamentNodeId = TournamentNodeId;
        this.WinnerLooserFlag = WinnerLooserFlag;
        this.Value = Value;
        this.Details = Details;
    }
    
    /// <summary>
    /// The strings are assigned directly, and each Details element is rebuilt through its copy
    /// constructor. A null source leaves only the string initialisers applied.
    /// </summary>
    public BasePrevious(BasePrevious other)
    {
        if (other is null)
        {
            return;
        }
        
        TournamentNodeId = other.TournamentNodeId;
        WinnerLooserFlag = other.WinnerLooserFlag;
        Value = other.Value;
        Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => {
            return new BaseExtension(element);
        }
        ));
    }
    
    public object Clone()
    {
        return new BasePrevious(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// Details adds only its count, so two instances that differ only in an extension's content
    /// still hash the same while Equals tells them apart.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(TournamentNodeId);
        hash.Add(WinnerLooserFlag);
        hash.Add(Value);
        hash.Add(Details.Count);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BasePrevious other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // All three strings must match exactly, and Details must hold equal extensions in the same
        // order.
        return this.TournamentNodeId.Equals(other.TournamentNodeId) &&
               this.WinnerLooserFlag.Equals(other.WinnerLooserFlag) &&
               this.Value.Equals(other.Value) &&
               this.Details.SequenceEqual(other.Details);
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BasePrevious);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        return BasePreviousSupport.Instance.ToString(this);
    }
    
    #endregion
}
