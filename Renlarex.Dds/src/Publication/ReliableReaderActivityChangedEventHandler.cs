using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a reliable DataWriter has detected that a matched
    /// reliable DataReader has transitioned from inactive to active or vice-versa.
    /// </summary>
    /// <param name="writer">
    /// The writer that detected the reader's transition to an active or inactive state.
    /// </param>
    /// <param name="status">
    /// The ReliableReaderActivityChangedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.ReliableReaderActivityChanged" />
    /// <seealso cref="ReliableReaderActivityChangedStatus"/>
    public delegate void ReliableReaderActivityChangedEventHandler(
        AnyDataWriter writer,
        ReliableReaderActivityChangedStatus status);
}
