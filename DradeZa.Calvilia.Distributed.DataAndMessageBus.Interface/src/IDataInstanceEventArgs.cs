/*
 * Event-argument contracts that hand subscribers the data sample affected by an update or a
 * deletion.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IDataInstanceDeletedEventArgs<TTransportType>
    {
        TTransportType DataSample { get; }
    }

    public interface IDataInstanceUpdatedEventArgs<TTransportType>
    {
        TTransportType DataSample { get; }
    }
}
