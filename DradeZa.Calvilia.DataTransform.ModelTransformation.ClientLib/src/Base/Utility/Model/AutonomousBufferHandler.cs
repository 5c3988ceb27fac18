/*
 * Declares two retrieval delegates that return bool and pass out one item or a batch of given
 * size.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Model
{


    internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out IEnumerable<T> items);

    internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);

    
}
