/*
 * Describes one validation finding: the validator and property that produced it, its message, its
 * NLog level, and the topic or property rule involved.
 */
using NLog;
using DradeZa.Feed.Validator.Infrastructure.Rules;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IMessageValidationResult
    {
        string Validator { get; }
        string PropertyName { get; }
        string ErrorMessage { get; }
        LogLevel ErrorLevel { get; }
        TopicRuleBase TopicRule { get; }
        PropertyRuleBase PropertyRule { get; }
    }
}
