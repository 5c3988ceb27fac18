/*
 * Callback that takes a batch size, hands items back through the out parameter and returns a bool.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out IEnumerable<T> items);
}
