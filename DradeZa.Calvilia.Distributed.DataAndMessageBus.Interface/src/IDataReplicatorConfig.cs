namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// Settings of a data replicator; it takes the same settings as a data subscriber.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IDataReplicatorConfig<TTransportType> : IDataSubscriberConfig<TTransportType>
        where TTransportType : IDataTransportType
    {
    }
}
