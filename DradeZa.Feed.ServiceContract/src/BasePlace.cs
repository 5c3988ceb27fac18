/*
 * Pairs a required place text with an optional country identifier as a transportable data type. It
 * has a copy constructor that Clone uses, value equality over both members, and a text form from a
 * shared support formatter.
 */
namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePlace : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BasePlace>
{
    /// <summary>
    /// Place starts empty rather than null, so a default instance can be compared through
    /// Place.Equals. CountryId starts null because it is optional.
    /// </summary>
    [Omg.Types.Bound(80)]
    public string Place { get; set; } = string.Empty;
    
    [Omg.Types.Optional]
    [Omg.Types.Bound(10)]
    public string CountryId { get; set; }
    
    #region Constructors
    
    public BasePlace()
    {
    }
    
    public BasePlace(
        string Place,
        string CountryId)
    {
        this.Place = Place;
        this.CountryId = CountryId;
    }
    
    /// <summary>
    /// Both members are strings, so assigning them already gives an independent copy. A null source
    /// leaves Place at its empty initialiser and CountryId null.
    /// </summary>
    public BasePlace(BasePlace other)
    {
        if (other is null)
        {
            return;
        }
        
        Place = other.Place;
        CountryId = other.CountryId;
    }
    
    public object Clone()
    {
        return new BasePlace(this);
    }
    
    #endregion
    
    #region HashCode and Equals
    
    public override int GetHashCode()
    {
        var hash = new System.HashCode();
        hash.Add(Place);
        hash.Add(CountryId);
        return hash.ToHashCode();
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Quality", "RCS1079", Justification = "Generated code")]
    public bool Equals(BasePlace other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        // A CountryId that is null on both sides counts as equal. "DE" against null does not, and
        // neither does null against "DE".
        return this.Place.Equals(other.Place) &&
               (this.CountryId is null && other.CountryId is null || this.CountryId is not null && this.CountryId.Equals(other.CountryId));
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as BasePlace);
    }
    
    #endregion
    #region Support
    
    public override string ToString()
    {
        return BasePlaceSupport.Instance.ToString(this);
    }
    
    #endregion
}
