/*
 * Checks whether another participant's configuration is related to the home client's configuration
 * through at least one topic, either as a subscriber or as a publisher. Each check asks
 * ParticipantConfig for a map from topics to participants, built from just the one candidate. It
 * then keeps only the topics whose participant list holds the candidate's Id and reports whether
 * any remain.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Services.Extensions
{
    public static class ConfigurationExtensions
    {
        public static bool IsRelatedSubscriberConfiguration(this IParticipantConfig homeClientConfiguration, IParticipantConfig subscriberConfiguration)
        {
            return ParticipantConfig
                .GetRelatedSubscribers(homeClientConfiguration, new[] { subscriberConfiguration })
                .GetTopicsByConfiguration(subscriberConfiguration)
                .Any();
        }

        public static bool IsRelatedPublisherConfiguration(this IParticipantConfig homeClientConfiguration, IParticipantConfig publisherConfiguration)
        {
            return ParticipantConfig
                .GetRelatedPublishers(homeClientConfiguration, new[] { publisherConfiguration })
                .GetTopicsByConfiguration(publisherConfiguration)
                .Any();
        }

        /// <summary>
        /// Lazily yields each topic key whose participant list contains an entry with the same Id
        /// as configuration. Matching is by Id alone, so an equal Id on a different config object
        /// still matches. An empty map yields nothing.
        /// </summary>
        public static IEnumerable<ITopicConfiguration> GetTopicsByConfiguration(this IEnumerable<KeyValuePair<ITopicConfiguration, IEnumerable<IParticipantConfig>>> topicMap, IParticipantConfig configuration)
        {
            foreach (var topic in topicMap)
            {
                if (topic.Value.Any(p => p.Id == configuration.Id))
                {
                    yield return topic.Key;
                }
            }
        }
    }
}
