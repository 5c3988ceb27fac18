/*
 * Contravariant contract for sending commands of type T over the bus.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IRemoteCommandPublisher<in T> : IBusParticipant
    {
        void Publish(T data);
    }
}
