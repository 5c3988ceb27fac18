using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// User-defined delegate called when a DataWriter has found a DataReader that has a requested
    /// DataReaderQos that is incompatible with the DataWriterQos.
    /// </summary>
    /// <param name="writer">
    /// The DataWriter that found a DataReader with an incompatible requested Qos.
    /// </param>
    /// <param name="status">
    /// The OfferedIncompatibleQosStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataWriter.OfferedIncompatibleQos" />
    /// <seealso cref="OfferedIncompatibleQosStatus"/>
    public delegate void OfferedIncompatibleQosEventHandler(
        AnyDataWriter writer,
        OfferedIncompatibleQosStatus status);
}
