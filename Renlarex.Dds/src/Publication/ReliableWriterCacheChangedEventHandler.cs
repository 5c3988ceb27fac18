using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when the DataWriter's history cache has either become full, or
    /// is no longer full.
    /// </summary>
    /// <param name="writer">
    /// The writer whose history cache changed its full state.
    /// </param>
    /// <param name="status">
    /// The ReliableWriterCacheChangedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.ReliableWriterCacheChanged" />
    /// <seealso cref="ReliableWriterCacheChangedStatus"/>
    public delegate void ReliableWriterCacheChangedEventHandler(
        AnyDataWriter writer,
        ReliableWriterCacheChangedStatus status);
}
