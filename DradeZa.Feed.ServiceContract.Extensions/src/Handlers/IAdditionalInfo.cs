/*
 * Declares a per-message-type contract that produces a display name for a given transport message.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    internal interface IAdditionalInfo<TDataTransportType>
        where TDataTransportType : IDataTransportType
    {
        string GetDisplayName(TDataTransportType message);
    }
}
