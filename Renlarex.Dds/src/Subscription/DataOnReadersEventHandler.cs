namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User defined delegate called when new data is available in any of the DataReaders that
    /// belong to a Subscriber.
    /// </summary>
    /// <param name="reader">The subscriber whose DataReaders have new data available.</param>
    public delegate void DataOnReadersEventHandler(
        Subscriber reader);
}
