using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when a DataReader has found a DataWriter that has an offered
    /// DataWriterQos that is incompatible with the DataReaderQos.
    /// </summary>
    /// <param name="reader">
    /// The DataReader that found a DataWriter with an incompatible offered Qos.
    /// </param>
    /// <param name="status">
    /// The RequestedIncompatibleQosStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.RequestedIncompatibleQos" />
    /// <seealso cref="RequestedIncompatibleQosStatus "/>
    public delegate void RequestedIncompatibleQosEventHandler(
        AnyDataReader reader,
        RequestedIncompatibleQosStatus status);
}
