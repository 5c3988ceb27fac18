/*
 * Describes one measured result as a transportable data type. It has three required text values, a
 * series of optional text statistics, an optional location, rank, quality and timestamp, and an
 * extension list, with Type, Subtype and DisplayOrder marked as key members. Optional members stay
 * null when absent, and both the copy constructor and Equals treat null as a value in its own
 * right: the copy keeps nulls, and Equals counts two nulls as equal but a null and a value as
 * different. The hash mixes in every scalar member but only the count of Details.
 */
using System.Linq;

namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePerformance : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BasePerformance>
{
    /// <summary>
    /// Type, Subtype and DisplayOrder carry the key attribute; no other member here does. Type and
    /// Subtype start as empty strings, so they are never null on a default instance.
    /// </summary>
    [Omg.Types.Key]
    [Omg.Types.Bound(20)]
    public string Type { get; set; } = string.Empty;
    
    [Omg.Types.Key]
    [Omg.Types.Bound(20)]
    public string Subtype { get; set; } = string.Empty;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1144", Justification = "Generated code")]
    [Omg.Types.Bound(20)]
    public string Current { get; set; } = string.Empty;
    
    /// <summary>
    /// Optional members have no initialiser and start null, unlike the required strings, which
    /// start empty. Equals keeps these two states apart.
    /// </summary>
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Diff { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Min { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Max { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Average { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Position { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Group { get; set; }
    
    /// <summary>
    /// Duration has a bound of 10, while the text statistics around it have a bound of 20.
    /// </summary>
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string Duration { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Distance { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Gap { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Speed { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Acceleration { get; set; }
    
    [Omg.Types.Optional]
    public BaseLocation Location { get; set; }
    
    /// <summary>
    /// This is a nullable int. Null means no rank was given, and Equals keeps null distinct from
    /// every number, including 0.
    /// </summary>
    [Omg.Types.Optional]
    public System.Nullable<int> Rank { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(20)]
    public string Status { get; set; }
    
    /// <summary>
    /// This is a plain int key, so it cannot be absent. A default instance has DisplayOrder 0 and
    /// is compared by value.
    /// </summary>
    [Omg.Types.Key]
    public int DisplayOrder { get; set; }
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(40)]
    public string ReferenceParticipantId { get; set; }
    
    [Omg.Types.Optional]
    public System.Nullable<int> Quality { get; set; }
    
    [Omg.Types.Optional]
    public BaseDateTime Timestamp { get; set; }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1819", Justification = "Generated code")]
    public Omg.Types.ISequence<BaseExtension> Details
    {
        get;
    }
    
    #region Constructors
    
    /// <summary>
    /// Creates only Details. Location and Timestamp stay null because they are optional, and the
    /// copy constructor and Equals both check them for null before use.
    /// </summary>
    public BasePerformance()
    {
        Details = new Renlarex.Types.Sequence<BaseExtension>();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1021", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "MA0051", Justification = "Generated code")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S107", Justification = "Constructor with all member is desired here")]
    public BasePerformance(
        string Type,
        string Subtype,
        string Current,
        string Diff,
        string Min,
        string Max,
        string Average,
        string Position,
        string Group,
        string Duration,
        string Distance,
        string Gap,
        string Speed,
        string Acceleration,
        BaseLocation Location,
        System.Nullable<int> Rank,
        string Status,
        int DisplayOrder,
        string ReferenceParticipantId,
        System.Nullable<int> Quality,
        BaseDateTime Timestamp,
        Omg.Types.ISequence<BaseExtension> Details)
    {
        this.Type = Type;
        this.Subtype = Subtype;
        this.Current = Current;
        this.Diff = Diff;
        this.Min = Min;
        this.Max = Max;
        this.Average = Average;
        this.Position = Position;
        this.Group = Group;
        this.Duration = Duration;
        this.Distance = Distance;
        this.Gap = Gap;
        this.Speed = Speed;
        this.Acceleration = Acceleration;
        this.Location = Location;
        this.Rank = Rank;
        this.Status = Status;
        this.DisplayOrder = DisplayOrder;
        this.ReferenceParticipantId = ReferenceParticipantId;
        this.Quality = Quality;
        this.Timestamp = Timestamp;
        this.Details = Details;
    }
    
    /// <summary>
    /// Makes a deep copy. Strings and nullable ints are assigned directly, because they cannot be
    /// changed in place, while the nested objects and each Details element are rebuilt. A null
    /// source leaves only the string initialisers applied.
    /// </summary>
    public BasePerformance(BasePerformance other)
    {
        if (other is null)
        {
            return;
        }
        
        Type = other.Type;
        Subtype = other.Subtype;
        Current = other.Current;
        Diff = other.Diff;
        Min = other.Min;
        Max = other.Max;
        Average = other.Average;
        Position = other.Position;
        Group = other.Group;
        Duration = other.Duration;
        Distance = other.Distance;
        Gap = other.Gap;
        Speed = other.Speed;
        Acceleration = other.Acceleration;
        // Copies Location only when it is present, so a null Location stays null in the copy and
        // is never passed to the BaseLocation copy constructor.
        if (other.Location != null)
        {
            Location = new BaseLocation(other.Location);
        }
        // Rank and Quality are nullable value types, so plain assignment already gives the copy
        // its own value.
        Rank = other.Rank;
        Status = other.Status;
        DisplayOrder = other.DisplayOrder;
        ReferenceParticipantId = other.ReferenceParticipantId;
        Quality = other.Quality;
        // Uses the same presence check as Location. A missing Timestamp stays null rather than
        // becoming an empty BaseDateTime.
        if (other.Timestamp != null)
        {
            Timestamp = new BaseDateTime(other.Timestamp);
        }
        // Rebuilds each extension through its copy constructor, in the same order, so the copy's
        // Details compares equal to the source's under SequenceEqual.
        Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => {
            return new BaseExtension(element);
        }
        ));
    }
    
    public object Clone()
    {
        return new BasePerformance(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    /// <summary>
    /// Every scalar and nested member goes into the hash, including nulls. Details adds only its
    /// Count, which keeps the hash consistent with Equals, since lists that are equal element by
    /// element have equal counts.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(Type);
        hash.Add(Subtype);
        hash.Add(Current);
        hash.Add(Diff);
        hash.Add(Min);
        hash.Add(Max);
        hash.Add(Average);
        hash.Add(Position);
        hash.Add(Group);
        hash.Add(Duration);
        hash.Add(Distance);
        hash.Add(Gap);
        hash.Add(Speed);
        hash.Add(Acceleration);
        hash.Add(Location);
        hash.Add(Rank);
        hash.Add(Status);
        hash.Add(DisplayOrder);
        hash.Add(ReferenceParticipantId);
        hash.Add(Quality);
        hash.Add(Timestamp);
        hash.Add(Details.Count);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BasePerformance other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // Required strings are compared with Equals directly. Each optional member uses a
        // null-aware pair of checks, and DisplayOrder is compared by value.
        return this.Type.Equals(other.Type) &&
               this.Subtype.Equals(other.Subtype) &&
               this.Current.Equals(other.Current) &&
               (this.Diff is null && other.Diff is null || this.Diff is not null && this.Diff.Equals(other.Diff)) &&
               (this.Min is null && other.Min is null || this.Min is not null && this.Min.Equals(other.Min)) &&
               (this.Max is null && other.Max is null || this.Max is not null && this.Max.Equals(other.Max)) &&
               (this.Average is null && other.Average is null || this.Average is not null && this.Average.Equals(other.Average)) &&
               (this.Position is null && other.Position is null || this.Position is not null && this.Position.Equals(other.Position)) &&
               (this.Group is null && other.Group is null || this.Group is not null && this.Group.Equals(other.Group)) &&
               (this.Duration is null && other.Duration is null || this.Duration is not null && this.Duration.Equals(other.Duration)) &&
               (this.Distance is null && other.Distance is null || this.Distance is not null && this.Distance.Equals(other.Distance)) &&
               (this.Gap is null && other.Gap is null || this.Gap is not null && this.Gap.Equals(other.Gap)) &&
               (this.Speed is null && other.Speed is null || this.Speed is not null && this.Speed.Equals(other.Speed)) &&
               (this.Acceleration is null && other.Acceleration is null || this.Acceleration is not null && this.Acceleration.Equals(other.Acceleration)) &&
               (this.Location is null && other.Location is null || this.Location is not null && this.Location.Equals(other.Location)) &&
               (this.Rank is null && other.Rank is null || this.Rank is not null && this.Rank.Equals(other.Rank)) &&
               (this.Status is null && other.Status is null || this.Status is not null && this.Status.Equals(other.Status)) &&
               this.DisplayOrder.Equals(other.DisplayOrder) &&
               (this.ReferenceParticipantId is null && other.ReferenceParticipantId is null || this.ReferenceParticipantId is not null && this.ReferenceParticipantId.Equals(other.ReferenceParticipantId)) &&
               (this.Quality is null && other.Quality is null || this.Quality is not null && this.Quality.Equals(other.Quality)) &&
               (this.Timestamp is null && other.Timestamp is null || this.Timestamp is not null && this.Timestamp.Equals(other.Timestamp)) &&
               this.Details.SequenceEqual(other.Details);
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BasePerformance);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        // The text form comes from the shared support formatter for this type.
        return BasePerformanceSupport.Instance.ToString(this);
    }
    
    #endregion
}
