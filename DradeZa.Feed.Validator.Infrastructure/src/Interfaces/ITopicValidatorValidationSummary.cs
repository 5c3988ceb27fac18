/*
 * Summarizes checks of one topic's configuration: per-property summaries keyed by name, plus
 * unconfigured properties, abandoned rules and defective rules.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface ITopicValidatorValidationSummary
    {
        IDictionary<string, IPropertyRulesValidationSummary> FlatProperties { get; }

        IEnumerable<string> GetUnconfiguredProperties();

        IEnumerable<string> GetAbandonedRules();

        IEnumerable<IMessageValidationResult> GetDefectiveRules();
    }
}
