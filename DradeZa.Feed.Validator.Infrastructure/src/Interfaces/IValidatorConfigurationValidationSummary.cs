/*
 * Collects one configuration check summary per topic, keyed by string.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidatorConfigurationValidationSummary
    {
        IDictionary<string, ITopicValidatorValidationSummary> Topics { get; }
    }
}
