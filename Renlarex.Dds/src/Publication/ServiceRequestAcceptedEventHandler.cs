using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a DataWriter's <see cref="ServiceRequestAcceptedStatus"/>
    /// has changed because a service request was accepted.
    /// </summary>
    /// <param name="writer">The DataWriter whose service request was accepted.</param>
    /// <param name="status">
    /// ServiceRequestAcceptedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.ServiceRequestAccepted" />
    /// <seealso cref="ServiceRequestAcceptedStatus"/>
    public delegate void ServiceRequestAcceptedEventHandler(
        AnyDataWriter writer,
        ServiceRequestAcceptedStatus status);
}
