using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a DataWriter failed to write (that is, to acknowledge the
    /// existence of) a sample to the data-space within its offered deadline period.
    /// </summary>
    /// <param name="writer">The writer whose sample failed to be written on time.</param>
    /// <param name="status">
    /// The OfferedDeadlineMissedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.OfferedDeadlineMissed" />
    /// <seealso cref="OfferedDeadlineMissedStatus"/>
    public delegate void OfferedDeadlineMissedEventHandler(
        AnyDataWriter writer,
        OfferedDeadlineMissedStatus status);
}
