/*
 * Contract returning sample carriers for one transport type. The type is given either as a generic
 * argument, which yields typed samples, or as a runtime Type, which yields untyped ones.
 */
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public interface IAdditionalParticipantDataCacheHandler : IAdditionalParticipantHandler, IInitializable
    {
        IEnumerable<TsfSample<TTransport>> GetSampleCarrier<TTransport>()
            where TTransport : IDataTransportType;

        IEnumerable<TsfSample> GetSampleCarrier(Type transportType);        
    }
}
