namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// A participant that both publishes and subscribes one topic: what it publishes and what it
    /// receives from the other replicators end up in the same DataInstances.
    /// </summary>
    public interface IDataReplicator<T> : IDataPublisher<T>, IDataSubscriber<T>
        where T : IDataTransportType
    {
    }
}
