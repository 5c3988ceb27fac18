namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a DataWriter received a new sample for an alive instance
    /// and the ownership strength of the new sample is the same as that of the last one.
    /// </summary>
    /// <param name="writer">The DataWriter that received the new sample.</param>
    /// <param name="handle">The handle to the instance that was updated.</param>
    /// <seealso cref="AnyDataWriter.InstanceReplaced" />
    public delegate void InstanceReplacedEventHandler(
        AnyDataWriter writer,
        Renlarex.Dds.Core.InstanceHandle handle);
}
