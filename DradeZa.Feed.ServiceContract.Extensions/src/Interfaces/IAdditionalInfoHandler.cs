/*
 * Declares a service returning a display name for any transport message, typed per call.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract.Extensions.Interfaces
{
    public interface IAdditionalInfoHandler
    {
        string GetDisplayName<TDataTransportType>(TDataTransportType message)
            where TDataTransportType : IDataTransportType;
    }
}
