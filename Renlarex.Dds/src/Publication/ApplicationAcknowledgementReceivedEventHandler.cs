namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when an application acknowledgment has been received.
    /// </summary>
    /// <param name="writer">The DataWriter that received an AppAck.</param>
    /// <param name="info">Application Acknowledgment information.</param>
    /// <seealso cref="AnyDataWriter.ApplicationAcknowledgementReceived" />
    public delegate void ApplicationAcknowledgementReceivedEventHandler(
        AnyDataWriter writer,
        AcknowledgmentInfo info);
}
