/*
 * Declares two retrieval delegates; each returns a success flag and yields its item or items
 * through an out parameter.
 */
namespace DradeZa.Calvilia.Base.Utility.Model
{
    #region Predicates

    internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);
    internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out System.Collections.Generic.IEnumerable<T> items);

    #endregion
}
