/*
 * Records one entry keyed by Number and Line, with a Win text and two flags, as a transportable
 * data type whose members are all strings or bools. Because nothing is nested, the copy
 * constructor's plain assignments already give an independent copy, and both Equals and the hash
 * cover all five members.
 */
namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BaseRally : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseRally>
{
    /// <summary>
    /// Number and Line are both key members with a bound of 5. As strings, "01" and "1" count as
    /// different values here.
    /// </summary>
    [Omg.Types.Key]
    [Omg.Types.Bound(5)]
    public string Number { get; set; } = string.Empty;
    
    [Omg.Types.Key]
    [Omg.Types.Bound(5)]
    public string Line { get; set; } = string.Empty;
    
    [Omg.Types.Bound(3)]
    public string Win { get; set; } = string.Empty;
    
    /// <summary>
    /// IsLast and IsExtra are plain bools, so they are always present and default to false.
    /// </summary>
    public bool IsLast { get; set; }
    
    public bool IsExtra { get; set; }
    
    #region Constructors
    
    public BaseRally()
    {
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    public BaseRally(
        string Number,
        string Line,
        string Win,
        bool IsLast,
        bool IsExtra)
    {
        this.Number = Number;
        this.Line = Line;
        this.Win = Win;
        this.IsLast = IsLast;
        this.IsExtra = IsExtra;
    }
    
    /// <summary>
    /// Every member is a string or a bool, so plain assignment already separates the copy. A null
    /// source leaves the strings at their empty initialisers and the flags false.
    /// </summary>
    public BaseRally(BaseRally other)
    {
        if (other is null)
        {
            return;
        }
        
        Number = other.Number;
        Line = other.Line;
        Win = other.Win;
        IsLast = other.IsLast;
        IsExtra = other.IsExtra;
    }
    
    public object Clone()
    {
        return new BaseRally(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// The hash covers all five members, matching what Equals compares, so equal rallies always
    /// hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(Number);
        hash.Add(Line);
        hash.Add(Win);
        hash.Add(IsLast);
        hash.Add(IsExtra);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BaseRally other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // All five members are compared by value. The strings start empty, so two default-built
        // rallies are equal to each other.
        return this.Number.Equals(other.Number) &&
               this.Line.Equals(other.Line) &&
               this.Win.Equals(other.Win) &&
               this.IsLast.Equals(other.IsLast) &&
               this.IsExtra.Equals(other.IsExtra);
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BaseRally);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        return BaseRallySupport.Instance.ToString(this);
    }
    
    #endregion
}
