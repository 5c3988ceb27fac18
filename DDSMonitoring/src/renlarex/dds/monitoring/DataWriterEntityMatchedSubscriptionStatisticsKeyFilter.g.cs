using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

using Omg.Types;
using DDSMonitoring;

namespace renlarex.dds.monitoring
{
    public class DataWriterEntityMatchedSubscriptionStatisticsKeyFilter : ITransportTypeFilter<DataWriterEntityMatchedSubscriptionStatistics>
    {
        [KeyAttribute]
        public DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }
        [KeyAttribute]
        public DDSMonitoring.RENLAREXInstanceHandle subscription_handle { get; set; }
        [KeyAttribute]
        public DDSMonitoring.Duration_t period { get; set; }
        public DataWriterEntityMatchedSubscriptionStatisticsKeyFilter()
        {

        }

        public DataWriterEntityMatchedSubscriptionStatisticsKeyFilter(DataWriterEntityMatchedSubscriptionStatistics transport)
        {
            datawriter_key = transport.datawriter_key;
            subscription_handle = transport.subscription_handle;
            period = transport.period;
        }

        public DataWriterEntityMatchedSubscriptionStatistics ToTransport()
        {
            return new DataWriterEntityMatchedSubscriptionStatistics()
            {
                datawriter_key = this.datawriter_key,
                subscription_handle = this.subscription_handle,
                period = this.period,

            };
        }

        public static implicit operator DataWriterEntityMatchedSubscriptionStatistics(DataWriterEntityMatchedSubscriptionStatisticsKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator DataWriterEntityMatchedSubscriptionStatisticsKeyFilter(DataWriterEntityMatchedSubscriptionStatistics transport)
        {
            return new DataWriterEntityMatchedSubscriptionStatisticsKeyFilter(transport);
        }
    }
}
