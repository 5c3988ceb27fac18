/*
 * Holds a row of optional text counters and an optional rank under a required Type key, plus an
 * extension list, as a transportable data type. Every counter is a string with a bound of 10, and
 * this type only carries the values: it does not parse or derive them, so Difference, for example,
 * is stored as given. BasePoolKeyFilter builds on the Type key. Copying deep-copies Details,
 * equality is null-aware for every optional member, and the hash uses only the count of Details.
 */
using System.Linq;

namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePool : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BasePool>
{
    /// <summary>
    /// Type is the only key member, and BasePoolKeyFilter copies just this value into and out of a
    /// pool.
    /// </summary>
    [Omg.Types.Key]
    [Omg.Types.Bound(10)]
    public string Type { get; set; } = string.Empty;
    
    /// <summary>
    /// The optional counters start null. Equals treats null and an empty string as different
    /// values.
    /// </summary>
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Won { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Lost { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Tied { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Played { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string For { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Against { get; set; }
    
    /// <summary>
    /// Stored as given text; nothing in this type keeps it in step with For and Against.
    /// </summary>
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Difference { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Ratio { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Average { get; set; }
    
    /// <summary>
    /// Nullable, so a missing rank stays distinct from rank 0 in both Equals and the hash.
    /// </summary>
    [Omg.Types.Optional]
    public System.Nullable<int> Rank { get; set; }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1819", Justification = "Generated code")]
    public Omg.Types.ISequence<BaseExtension> Details
    {
        get;
    }
    
    #region Constructors
    
    /// <summary>
    /// Creates only the Details list. Every optional member starts null.
    /// </summary>
    public BasePool()
    {
        Details = new Renlarex.Types.Sequence<BaseExtension>();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1021", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S107", Justification = "Constructor with all member is desired here")]
    public BasePool(
        string Type,
        string Won,
        string Lost,
        string Tied,
        string Played,
        string For,
        string Against,
        string Difference,
        string Ratio,
        string Average,
        System.Nullable<int> Rank,
        Omg.Types.ISequence<BaseExtension> Details)
    {
        this.Type = Type;
        this.Won = Won;
        this.Lost = Lost;
        this.Tied = Tied;
        this.Played = Played;
        this.For = For;
        this.Against = Against;
        this.Difference = Difference;
        this.Ratio = Ratio;
        this.Average = Average;
        this.Rank = Rank;
        this.Details = Details;
    }
    
    /// <summary>
    /// Every scalar here is a string or a nullable int, so plain assignment already makes the copy
    /// independent. Only Details needs copying element by element.
    /// </summary>
    public BasePool(BasePool other)
    {
        if (other is null)
        {
            return;
        }
        
        Type = other.Type;
        Won = other.Won;
        Lost = other.Lost;
        Tied = other.Tied;
        Played = other.Played;
        For = other.For;
        Against = other.Against;
        Difference = other.Difference;
        Ratio = other.Ratio;
        Average = other.Average;
        Rank = other.Rank;
        // Rebuilds each extension in order through its copy constructor.
        Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => {
            return new BaseExtension(element);
        }
        ));
    }
    
    public object Clone()
    {
        return new BasePool(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// The hash includes all eleven scalar members and the count of Details, but not the Details
    /// elements themselves.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(Type);
        hash.Add(Won);
        hash.Add(Lost);
        hash.Add(Tied);
        hash.Add(Played);
        hash.Add(For);
        hash.Add(Against);
        hash.Add(Difference);
        hash.Add(Ratio);
        hash.Add(Average);
        hash.Add(Rank);
        hash.Add(Details.Count);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BasePool other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // Type is compared directly. Each optional member passes only when both sides are null or
        // both hold equal values; for example, Won "3" against Won null makes the pools unequal.
        // Details must match element by element, in order.
        return this.Type.Equals(other.Type) &&
               (this.Won is null && other.Won is null || this.Won is not null && this.Won.Equals(other.Won)) &&
               (this.Lost is null && other.Lost is null || this.Lost is not null && this.Lost.Equals(other.Lost)) &&
               (this.Tied is null && other.Tied is null || this.Tied is not null && this.Tied.Equals(other.Tied)) &&
               (this.Played is null && other.Played is null || this.Played is not null && this.Played.Equals(other.Played)) &&
               (this.For is null && other.For is null || this.For is not null && this.For.Equals(other.For)) &&
               (this.Against is null && other.Against is null || this.Against is not null && this.Against.Equals(other.Against)) &&
               (this.Difference is null && other.Difference is null || this.Difference is not null && this.Difference.Equals(other.Difference)) &&
               (this.Ratio is null && other.Ratio is null || this.Ratio is not null && this.Ratio.Equals(other.Ratio)) &&
               (this.Average is null && other.Average is null || this.Average is not null && this.Average.Equals(other.Average)) &&
               (this.Rank is null && other.Rank is null || this.Rank is not null && this.Rank.Equals(other.Rank)) &&
               this.Details.SequenceEqual(other.Details);
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BasePool);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        // The text form comes from the shared support formatter for this type.
        return BasePoolSupport.Instance.ToString(this);
    }
    
    #endregion
}
