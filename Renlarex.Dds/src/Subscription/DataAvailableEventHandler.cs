namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when a new sample has been received by the DataReader.
    /// </summary>
    /// <param name="reader">The DataReader that received a new sample.</param>
    /// <seealso cref="AnyDataReader.DataAvailable" />
    public delegate void DataAvailableEventHandler(
        AnyDataReader reader);
}
