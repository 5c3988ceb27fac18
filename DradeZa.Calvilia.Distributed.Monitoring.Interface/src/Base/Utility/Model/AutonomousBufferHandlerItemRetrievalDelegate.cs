namespace DradeZa.Calvilia.Base.Utility.Model
{
	// Delegate shall return boolean to signal if source has more items to retrieve
	internal delegate bool AutonomousBufferHandlerItemRetrievalDelegate<T>(out T item);
}
