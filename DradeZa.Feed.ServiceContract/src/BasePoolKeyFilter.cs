/*
 * Converts between a full BasePool and a filter that holds only its Type key, in both directions
 * and implicitly, so code that expects either type can be given the other.
 */
namespace DradeZa.Feed.ServiceContract;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Entferne unnötige Unterdrückung", Justification = "Generated code")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Generated code")]
public class BasePoolKeyFilter : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<BasePool>
{
    [Omg.Types.Key]
    [Omg.Types.Bound(10)]
    public string Type { get; set; } = string.Empty;
    
    #region Constructors
    
    public BasePoolKeyFilter()
    {
    }
    
    /// <summary>
    /// Reads transport.Type directly, so it needs a non-null pool; the implicit conversion from
    /// BasePool calls this constructor.
    /// </summary>
    public BasePoolKeyFilter(BasePool transport)
    {
        Type = transport.Type;
    }
    
    /// <summary>
    /// Returns a new pool with Type set and every other member at its default: the optional
    /// counters and Rank are null, and Details is empty.
    /// </summary>
    public BasePool ToTransport()
    {
        var transport = new BasePool();
        
        transport.Type = Type;
        
        return transport;
    }
    
    /// <summary>
    /// Converting a filter to a pool and back keeps only Type. A pool's other members do not
    /// survive a round trip through the filter.
    /// </summary>
    public static implicit operator BasePool(BasePoolKeyFilter filter)
    {
        return filter.ToTransport();
    }
    
    public static implicit operator BasePoolKeyFilter(BasePool transport)
    {
        return new BasePoolKeyFilter(transport);
    }
    
    #endregion
}
