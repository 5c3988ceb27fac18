using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when the DataReader did not receive a new sample for an
    /// instance for a time period greater than the requested deadline period.
    /// </summary>
    /// <param name="reader">
    /// The reader whose requested deadline was missed.
    /// </param>
    /// <param name="status">
    /// The RequestedDeadlineMissedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.RequestedDeadlineMissed" />
    /// <seealso cref="RequestedDeadlineMissedStatus "/>
    public delegate void RequestedDeadlineMissedEventHandler(
        AnyDataReader reader,
        RequestedDeadlineMissedStatus status);
}
