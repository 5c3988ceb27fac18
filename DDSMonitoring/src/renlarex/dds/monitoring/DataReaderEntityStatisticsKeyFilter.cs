/*
 * Pairs each statistics transport type with a filter class that holds only that type's [Key]
 * properties. The copying constructor lifts the keys out of a full sample, and ToTransport builds
 * a new sample that has only those keys set. The implicit operators send each direction of
 * conversion through one of these two methods, so a filter and its sample can be used in place of
 * each other.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.dds.monitoring
{
    public class DataReaderEntityStatisticsKeyFilter : ITransportTypeFilter<DataReaderEntityStatistics>
    {
        [Key]
        public DDSMonitoring.BuiltinTopicKey_t datareader_key { get; set; }

        [Key]
        public DDSMonitoring.Duration_t period { get; set; }

        public DataReaderEntityStatisticsKeyFilter() { }
        /// <summary>
        /// Copies only the key members. A null transport throws on the first property read, and the
        /// implicit conversion from a null sample also reaches this path.
        /// </summary>
        public DataReaderEntityStatisticsKeyFilter(
            DataReaderEntityStatistics transport)
        {
            datareader_key = transport.datareader_key;
            period = transport.period;
        }

        /// <summary>
        /// Returns a new sample on each call; every non-key field keeps whatever value the
        /// transport type's constructor gives it.
        /// </summary>
        public DataReaderEntityStatistics ToTransport() =>
            new DataReaderEntityStatistics()
            {
                datareader_key = datareader_key,
                period = period,
            };

        /// <summary>
        /// A null filter throws here because ToTransport is called on it.
        /// </summary>
        public static implicit operator DataReaderEntityStatistics(
            DataReaderEntityStatisticsKeyFilter filter) =>
            filter.ToTransport();

        public static implicit operator DataReaderEntityStatisticsKeyFilter(
            DataReaderEntityStatistics transport) =>
            new DataReaderEntityStatisticsKeyFilter(transport);
    }

    public class DataReaderEntityMatchedPublicationStatisticsKeyFilter : ITransportTypeFilter<DataReaderEntityMatchedPublicationStatistics>
    {
        [Key]
        public DDSMonitoring.BuiltinTopicKey_t datareader_key { get; set; }

        [Key]
        public DDSMonitoring.RENLAREXInstanceHandle publication_handle { get; set; }

        [Key]
        public DDSMonitoring.Duration_t period { get; set; }

        public DataReaderEntityMatchedPublicationStatisticsKeyFilter() { }
        /// <summary>
        /// Works like the reader statistics copy, but adds publication_handle as a third key
        /// alongside datareader_key and period.
        /// </summary>
        public DataReaderEntityMatchedPublicationStatisticsKeyFilter(
            DataReaderEntityMatchedPublicationStatistics transport)
        {
            datareader_key = transport.datareader_key;
            publication_handle = transport.publication_handle;
            period = transport.period;
        }

        public DataReaderEntityMatchedPublicationStatistics ToTransport() =>
            new DataReaderEntityMatchedPublicationStatistics()
            {
                datareader_key = datareader_key,
                publication_handle = publication_handle,
                period = period,
            };

        public static implicit operator DataReaderEntityMatchedPublicationStatistics(
            DataReaderEntityMatchedPublicationStatisticsKeyFilter filter) =>
            filter.ToTransport();

        public static implicit operator DataReaderEntityMatchedPublicationStatisticsKeyFilter(
            DataReaderEntityMatchedPublicationStatistics transport) =>
            new DataReaderEntityMatchedPublicationStatisticsKeyFilter(transport);
    }
}
