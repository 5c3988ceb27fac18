/*
 * Represents one scored period as a transportable data type keyed by Code. It has a required Score
 * created up front, an optional TotalScore that may stay null, a current-period flag, an optional
 * Winner and an extension list. The copy constructor rebuilds Score, TotalScore when present, and
 * each Details element. Equals compares Score directly, but TotalScore, Duration and Winner with
 * null-aware checks.
 */
using System.Linq;

namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePeriod : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BasePeriod>
{
    [Omg.Types.Key]
    [Omg.Types.Bound(10)]
    public string Code { get; set; } = string.Empty;
    
    /// <summary>
    /// Score is required. The default constructor creates it empty, and Equals compares it without
    /// a null check.
    /// </summary>
    public BaseScore Score { get; set; }
    
    [Omg.Types.Optional]
    public BaseScore TotalScore { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Duration { get; set; }
    
    /// <summary>
    /// This is a plain bool, so it is always present and defaults to false.
    /// </summary>
    public bool IsCurrent { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(3)]
    public string Winner { get; set; }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1819", Justification = "Generated code")]
    public Omg.Types.ISequence<BaseExtension> Details
    {
        get;
    }
    
    #region Constructors
    
    /// <summary>
    /// Creates only Score and Details. TotalScore stays null because it is optional.
    /// </summary>
    public BasePeriod()
    {
        Score = new BaseScore();
        Details = new Renlarex.Types.Sequence<BaseExtension>();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1021", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S107", Justification = "Constructor with all member is desired here")]
    public BasePeriod(
        string Code,
        BaseScore Score,
        BaseScore TotalScore,
        string Duration,
        bool IsCurrent,
        string Winner,
        Omg.Types.ISequence<BaseExtension> Details)
    {
        // Stores each argument as given, so Score, TotalScore and Details stay shared with the
        // caller.
        this.Code = Code;
        this.Score = Score;
        this.TotalScore = TotalScore;
        this.Duration = Duration;
        this.IsCurrent = IsCurrent;
        this.Winner = Winner;
        this.Details = Details;
    }
    
    /// <summary>
    /// Score is copied unconditionally, TotalScore only when present, and every Details element
    /// through its copy constructor. A null source leaves only the Code initialiser applied.
    /// </summary>
    public BasePeriod(BasePeriod other)
    {
        if (other is null)
        {
            return;
        }
        
        Code = other.Code;
        Score = new BaseScore(other.Score);
        if (other.TotalScore != null)
        {
            TotalScore = new BaseScore(other.TotalScore);
        }
        Duration = other.Duration;
        IsCurrent = other.IsCurrent;
        Winner = other.Winner;
        Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => {
            return new BaseExtension(element);
        }
        ));
    }
    
    public object Clone()
    {
        return new BasePeriod(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// TotalScore goes into the hash even when it is null. Details contributes only its count,
    /// which keeps the hash in line with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(Code);
        hash.Add(Score);
        hash.Add(TotalScore);
        hash.Add(Duration);
        hash.Add(IsCurrent);
        hash.Add(Winner);
        hash.Add(Details.Count);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BasePeriod other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // For example, two periods with Code "1", equal Scores, TotalScore null on both sides and
        // the same IsCurrent, Winner and Details are equal. Giving one of them a TotalScore makes
        // them unequal.
        return this.Code.Equals(other.Code) &&
               this.Score.Equals(other.Score) &&
               (this.TotalScore is null && other.TotalScore is null || this.TotalScore is not null && this.TotalScore.Equals(other.TotalScore)) &&
               (this.Duration is null && other.Duration is null || this.Duration is not null && this.Duration.Equals(other.Duration)) &&
               this.IsCurrent.Equals(other.IsCurrent) &&
               (this.Winner is null && other.Winner is null || this.Winner is not null && this.Winner.Equals(other.Winner)) &&
               this.Details.SequenceEqual(other.Details);
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BasePeriod);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        return BasePeriodSupport.Instance.ToString(this);
    }
    
    #endregion
}
