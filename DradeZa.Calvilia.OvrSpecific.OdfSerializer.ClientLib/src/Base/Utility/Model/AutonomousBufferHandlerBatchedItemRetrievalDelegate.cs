/*
 * Signature taking a batch size, returning items via out plus a bool.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Model
{
    internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out IEnumerable<T> items);
}
