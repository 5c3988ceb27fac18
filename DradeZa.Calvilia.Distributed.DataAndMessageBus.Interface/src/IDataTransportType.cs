namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// Marks a class as a data sample that can travel over the bus. It declares no members: the bus
    /// finds keys and bounds of a transport type through its attributes.
    /// </summary>
    public interface IDataTransportType
    {
    }
}
