using Renlarex.Dds.Core;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when the DataWriter removed a sample from its queue because it
    /// was considered stale. This typically only happens when the reliability QoS is
    /// <see cref="Renlarex.Dds.Core.ReliabilityKind.Reliable"/>.
    /// </summary>
    /// <param name="writer">
    /// The writer that removed a sample from its writer history queue.
    /// </param>
    /// <param name="cookie">
    /// The cookie that was contained by the write operation of the sample that was removed.
    /// </param>
    /// <seealso cref="AnyDataWriter.SampleRemoved" />
    public delegate void SampleRemovedEventHandler(
        AnyDataWriter writer,
        Renlarex.Dds.Core.Cookie cookie);
}
