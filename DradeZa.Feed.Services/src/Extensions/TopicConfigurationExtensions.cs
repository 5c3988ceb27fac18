/*
 * Tells whether two topic configurations describe the same topic by comparing four of their
 * fields.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Extensions
{
    public static class TopicConfigurationExtensions
    {
        public static bool IsSameTopic(this ITopicConfiguration topicConfiguration, ITopicConfiguration otherTopicConfiguration)
        {
            // No other field is compared, so two configurations that differ only elsewhere count
            // as the same topic. A null argument fails on the first property read.
            return topicConfiguration.TransportTypeName == otherTopicConfiguration.TransportTypeName
                   && topicConfiguration.TopicName == otherTopicConfiguration.TopicName
                   && topicConfiguration.MulticastGroup == otherTopicConfiguration.MulticastGroup
                   && topicConfiguration.QosProfile == otherTopicConfiguration.QosProfile;
        }
    }
}
