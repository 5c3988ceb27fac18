/*
 * Reduces a WaterCondition to its identifier for key-based filtering. The transport constructor
 * copies that one field in and ToTransport copies it back out, and the implicit operators call
 * those members, so a round trip keeps only the key.
 */
namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class WaterConditionKeyFilter : ITransportTypeFilter<WaterCondition>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string WaterConditionId { get; set; } = string.Empty;

        public WaterConditionKeyFilter()
        {
        }
        
        public WaterConditionKeyFilter(WaterCondition transport)
        {
            this.WaterConditionId = transport.WaterConditionId;
        }
        public WaterCondition ToTransport()
        {
            // The new transport carries only the key; its other fields keep whatever the
            // WaterCondition constructor gives them.
            var transport = new WaterCondition();
            
            transport.WaterConditionId = this.WaterConditionId;
            return transport;
        }
        public static implicit operator WaterCondition(WaterConditionKeyFilter filter)
        {
            return filter.ToTransport();
        }
        public static implicit operator WaterConditionKeyFilter(WaterCondition transport)
        {
            return new WaterConditionKeyFilter(transport);
        }
        
    }
}
