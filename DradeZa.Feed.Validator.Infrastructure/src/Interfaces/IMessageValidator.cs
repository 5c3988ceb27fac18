/*
 * Contract for validating a whole bus message and returning its findings.
 */
using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IMessageValidator
    {
        IEnumerable<IMessageValidationResult> Validate(IDataTransportType message);
    }
}
