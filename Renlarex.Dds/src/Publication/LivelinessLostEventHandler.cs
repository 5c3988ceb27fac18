using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a DataWriter failed to assert its liveliness.
    /// </summary>
    /// <param name="writer">The DataWriter that failed to assert liveliness.</param>
    /// <param name="status">
    /// LivelinessLostStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.LivelinessLost" />
    /// <seealso cref="LivelinessLostStatus"/>
    public delegate void LivelinessLostEventHandler(
        AnyDataWriter writer,
        LivelinessLostStatus status);
}
