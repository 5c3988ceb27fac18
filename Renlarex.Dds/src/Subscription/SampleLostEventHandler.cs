using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when sample-lost status has changed for a particular DataReader.
    /// </summary>
    /// <param name="reader">
    /// The DataReader that has new information for the listener to handle.
    /// </param>
    /// <param name="status">
    /// SampleLostStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.SampleLost" />
    /// <seealso cref="SampleLostStatus "/>
    public delegate void SampleLostEventHandler(
        AnyDataReader reader,
        SampleLostStatus status);
}
