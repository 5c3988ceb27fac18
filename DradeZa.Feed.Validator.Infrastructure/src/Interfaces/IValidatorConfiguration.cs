/*
 * Loads a topic's configuration for a type and context, moves one stored under an old topic name
 * to a new type, writes one below a base directory, and checks all of them into a summary.
 */
using System;
using System.IO;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidatorConfiguration
    {
        ITopicValidatorConfiguration GetTopicValidatorConfiguration(Type topicType, IValidationContext context);
        void MoveTopicValidatorConfiguration(DirectoryInfo baseDirectory, string oldTopicName,  Type newTopicType, IValidationContext context);
        void WriteTopicValidatorConfiguration(DirectoryInfo baseDirectory, ITopicValidatorConfiguration configuration);
        IValidatorConfigurationValidationSummary ValidateValidatorConfigurations(IValidationContext context);
    }
}
