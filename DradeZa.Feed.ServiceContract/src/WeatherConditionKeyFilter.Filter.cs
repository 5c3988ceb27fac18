/*
 * Wraps the identifier of a WeatherCondition so it can be used as a filter. The transport
 * constructor copies the key out, and ToTransport writes it into a fresh WeatherCondition. The two
 * implicit operators delegate to these members, so either type can be passed where the other is
 * expected.
 */
namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class WeatherConditionKeyFilter : ITransportTypeFilter<WeatherCondition>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string WeatherConditionId { get; set; } = string.Empty;

        public WeatherConditionKeyFilter()
        {
        }
        
        public WeatherConditionKeyFilter(WeatherCondition transport)
        {
            this.WeatherConditionId = transport.WeatherConditionId;
        }
        public WeatherCondition ToTransport()
        {
            var transport = new WeatherCondition();
            
            transport.WeatherConditionId = this.WeatherConditionId;
            return transport;
        }
        /// <summary>
        /// Passing a null filter throws NullReferenceException, because ToTransport is called on
        /// it.
        /// </summary>
        public static implicit operator WeatherCondition(WeatherConditionKeyFilter filter)
        {
            return filter.ToTransport();
        }
        /// <summary>
        /// The constructor reads the transport's key, so converting a null WeatherCondition throws
        /// as well.
        /// </summary>
        public static implicit operator WeatherConditionKeyFilter(WeatherCondition transport)
        {
            return new WeatherConditionKeyFilter(transport);
        }
        
    }
}
