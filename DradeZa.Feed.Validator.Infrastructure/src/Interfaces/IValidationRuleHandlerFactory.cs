/*
 * Returns the handler for a given rule, typed by the rule's class.
 */
using DradeZa.Feed.Validator.Infrastructure.Rules;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidationRuleHandlerFactory
    {
        IRuleHandler GetHandler<TRule>(TRule rule) where TRule : IRule;
    }
}
