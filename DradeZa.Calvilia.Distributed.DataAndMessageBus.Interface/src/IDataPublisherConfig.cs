namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// Settings of a data publisher; it needs no more than the shared settings.
    /// </summary>
    public interface IDataPublisherConfig : IBaseConfig
    {
    }
}
