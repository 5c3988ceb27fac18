/*
 * Declares a source that returns every stored item of a requested transport message type.
 */
using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    public interface IDataRepository
    {
        IEnumerable<TDataTransportType> Get<TDataTransportType>() where TDataTransportType : IDataTransportType;
    }
}
