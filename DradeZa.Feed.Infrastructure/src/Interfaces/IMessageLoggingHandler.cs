/*
 * Internal service that, once switched on and given a participant configuration, writes transport
 * messages and their removals as log entries.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

internal interface IMessageLoggingHandler : I_InternalService, IInitializable
{
    bool Activated { get; set; }
    void Init(IParticipantConfig config);
    void WriteEntry<T>(T message) where T : IDataTransportType;
    void WriteRemovedEntry<T>(T message) where T : IDataTransportType;
}
