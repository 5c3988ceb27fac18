/*
 * Signature that returns one item via out alongside a bool result.
 */
namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);
}
