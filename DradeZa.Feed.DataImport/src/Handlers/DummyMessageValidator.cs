/*
 * Message validator that yields no results for any message; DocumentImport uses it when the
 * configuration supplies none.
 */
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataImport.Handlers;

internal class DummyMessageValidator: IMessageValidator
{
    public IEnumerable<IMessageValidationResult> Validate(IDataTransportType message)
    {
        yield break;
    }
}
