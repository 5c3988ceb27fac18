/*
 * Produces an empty TopicValidatorConfiguration for a topic type within a given validation
 * context.
 */
using System;
using DradeZa.Feed.Validator.Infrastructure.Configuration;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface ITopicValidatorConfigurationHandler
    {
        TopicValidatorConfiguration GetBlankTopicConfiguration(Type topicType, IValidationContext validationContext);
    }
}
