using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when the received sample was rejected by the DataReader.
    /// </summary>
    /// <remarks>
    /// This can happen due to the ResourceLimitsQosPolicy of the DataReader.
    /// </remarks>
    /// <param name="reader">
    /// The DataReader that rejected the sample.
    /// </param>
    /// <param name="status">
    /// The SampleRejectedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.SampleRejected" />
    /// <seealso cref="SampleRejectedStatus "/>
    public delegate void SampleRejectedEventHandler(
        AnyDataReader reader,
        SampleRejectedStatus status);
}
