using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Model
{
	// Delegate shall return boolean to signal if source has more items to retrieve
	internal delegate bool AutonomousBufferHandlerBatchedItemRetrievalDelegate<T>(int batchSize, out IEnumerable<T> items);
}
