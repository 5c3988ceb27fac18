using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

using Omg.Types;
using DDSMonitoring;

namespace renlarex.dds.monitoring
{
    public class DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter : ITransportTypeFilter<DataWriterEntityMatchedSubscriptionWithLocatorStatistics>
    {
        [KeyAttribute]
        public DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }
        [KeyAttribute]
        public DDSMonitoring.Locator_t subscription_locator { get; set; }
        [KeyAttribute]
        public DDSMonitoring.Duration_t period { get; set; }
        public DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter()
        {

        }

        public DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter(DataWriterEntityMatchedSubscriptionWithLocatorStatistics transport)
        {
            datawriter_key = transport.datawriter_key;
            subscription_locator = transport.subscription_locator;
            period = transport.period;
        }

        public DataWriterEntityMatchedSubscriptionWithLocatorStatistics ToTransport()
        {
            return new DataWriterEntityMatchedSubscriptionWithLocatorStatistics()
            {
                datawriter_key = this.datawriter_key,
                subscription_locator = this.subscription_locator,
                period = this.period,

            };
        }

        public static implicit operator DataWriterEntityMatchedSubscriptionWithLocatorStatistics(DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter(DataWriterEntityMatchedSubscriptionWithLocatorStatistics transport)
        {
            return new DataWriterEntityMatchedSubscriptionWithLocatorStatisticsKeyFilter(transport);
        }
    }
}
