/*
 * Try-style callback that hands back one item through the out parameter and returns a bool.
 */
namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);
}
