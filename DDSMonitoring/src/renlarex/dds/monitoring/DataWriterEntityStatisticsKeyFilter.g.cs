using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

using Omg.Types;
using DDSMonitoring;

namespace renlarex.dds.monitoring
{
    public class DataWriterEntityStatisticsKeyFilter : ITransportTypeFilter<DataWriterEntityStatistics>
    {
        [KeyAttribute]
        public DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }
        [KeyAttribute]
        public DDSMonitoring.Duration_t period { get; set; }
        public DataWriterEntityStatisticsKeyFilter()
        {

        }

        public DataWriterEntityStatisticsKeyFilter(DataWriterEntityStatistics transport)
        {
            datawriter_key = transport.datawriter_key;
            period = transport.period;
        }

        public DataWriterEntityStatistics ToTransport()
        {
            return new DataWriterEntityStatistics()
            {
                datawriter_key = this.datawriter_key,
                period = this.period,

            };
        }

        public static implicit operator DataWriterEntityStatistics(DataWriterEntityStatisticsKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator DataWriterEntityStatisticsKeyFilter(DataWriterEntityStatistics transport)
        {
            return new DataWriterEntityStatisticsKeyFilter(transport);
        }
    }
}
