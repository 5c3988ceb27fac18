/*
 * Contravariant contract that publishes or deletes instances of one transport data type.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IDataPublisher<in T> : IBusParticipant
        where T : IDataTransportType
    {
        void Publish(T dataInstance);
        void Delete(T dataInstance);
    }
}
