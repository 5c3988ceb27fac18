/*
 * Delegate type that returns a bool and passes a single item back through an out parameter.
 */
namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);
}
