/*
 * A rule handler checks one data item against a stack of recursion levels; the generic form also
 * receives its rule through Initialize, which returns a bool.
 */
using System.Collections.Generic;
using DradeZa.Feed.Validator.Infrastructure.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IRuleHandler
    {
        IEnumerable<IMessageValidationResult> Validate(Stack<RecursionLevel> iterationStack, IDataTransportType dataItem);
    }

    public interface IRuleHandler<TRule> : IRuleHandler where TRule : IRule
    {
        bool Initialize(TRule rule);
    }
}
