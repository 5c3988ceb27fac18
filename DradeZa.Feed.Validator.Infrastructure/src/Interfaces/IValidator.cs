/*
 * Validator contract with an untyped entry point for any bus data item and a contravariant generic
 * overload for one specific data type; both return findings.
 */
using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidator
    {
        IEnumerable<IMessageValidationResult> Validate(IDataTransportType dataItem);
    }

    public interface IValidator<in TDataTransportType> : IValidator where TDataTransportType : IDataTransportType
    {
        IEnumerable<IMessageValidationResult> Validate(TDataTransportType dataItem);
    }
}
