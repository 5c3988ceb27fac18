namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when the DataWriter has found a DataReader that matches its
    /// Topic name and type, and has compatible Qos.
    /// </summary>
    /// <param name="writer">The matching DataWriter.</param>
    /// <param name="status">
    /// The PublicationMatchedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.PublicationMatched" />
    /// <seealso cref="Core.Status.PublicationMatchedStatus"/>
    public delegate void PublicationMatchedEventHandler(
        AnyDataWriter writer,
        Core.Status.PublicationMatchedStatus status);
}
