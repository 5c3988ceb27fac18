/*
 * Delegate type that takes a batch size, returns a bool and passes items back through an out
 * sequence.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out IEnumerable<T> items);
}
