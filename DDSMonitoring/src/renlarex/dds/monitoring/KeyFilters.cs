/*
 * Key-only filter objects for two entity-statistics transport types: each filter copies just the
 * fields marked as keys, and converts back and forth through constructors and implicit operators.
 * Converting a full sample to a filter and back keeps participant_key or topic_key and period, and
 * leaves every other field of the rebuilt transport at its default.
 */
using DDSMonitoring;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.dds.monitoring
{
    public class DomainParticipantEntityStatisticsKeyFilter : ITransportTypeFilter<DomainParticipantEntityStatistics>
    {
        /// <summary>
        /// Key attributes mark the two members that identify a sample; the filter carries nothing
        /// else.
        /// </summary>
        [Omg.Types.Key]
        public BuiltinTopicKey_t participant_key { get; set; }
    
        [Omg.Types.Key]
        public Duration_t period { get; set; }

        public DomainParticipantEntityStatisticsKeyFilter() { }
        /// <summary>
        /// Copies only the key fields out of a full statistics sample.
        /// </summary>
        public DomainParticipantEntityStatisticsKeyFilter(DomainParticipantEntityStatistics transport)
        {
            participant_key = transport.participant_key;
            period = transport.period;
        }

        
        /// <summary>
        /// Builds a new transport object holding only the keys, so the result is suited to key
        /// matching rather than carrying data.
        /// </summary>
        public DomainParticipantEntityStatistics ToTransport()
        {
          return new DomainParticipantEntityStatistics
          {
            participant_key = participant_key,
            period = period,
          };
        }

        public static implicit operator DomainParticipantEntityStatistics(DomainParticipantEntityStatisticsKeyFilter filter) => filter.ToTransport();
        /// <summary>
        /// Lets a full sample be passed wherever a filter is expected, dropping its non-key fields.
        /// </summary>
        public static implicit operator DomainParticipantEntityStatisticsKeyFilter(DomainParticipantEntityStatistics transport) => new DomainParticipantEntityStatisticsKeyFilter(transport);
    }
    
    public class TopicEntityStatisticsKeyFilter : ITransportTypeFilter<TopicEntityStatistics>
    {
        [Omg.Types.Key]
        public BuiltinTopicKey_t topic_key { get; set; }
    
        [Omg.Types.Key]
        public Duration_t period { get; set; }

        public TopicEntityStatisticsKeyFilter() { }
        /// <summary>
        /// Same key extraction as the participant filter, keyed by topic_key plus period.
        /// </summary>
        public TopicEntityStatisticsKeyFilter(TopicEntityStatistics transport)
        {
            topic_key = transport.topic_key;
            period = transport.period;
        }

        
        /// <summary>
        /// The result carries only topic_key and period; all other fields keep their defaults.
        /// </summary>
        public TopicEntityStatistics ToTransport()
        {
          return new TopicEntityStatistics
          {
            topic_key = topic_key,
            period = period,
          };
        }

        public static implicit operator TopicEntityStatistics(TopicEntityStatisticsKeyFilter filter) => filter.ToTransport();
        /// <summary>
        /// Implicit narrowing from a full TopicEntityStatistics sample to its key filter.
        /// </summary>
        public static implicit operator TopicEntityStatisticsKeyFilter(TopicEntityStatistics transport) => new TopicEntityStatisticsKeyFilter(transport);
    } 
}
