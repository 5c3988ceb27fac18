using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when the DataReader found a DataWriter that matches the topic
    /// and has compatible Qos or a DataWriter that no longer matches the Topic and previously had
    /// compatible Qos.
    /// </summary>
    /// <param name="reader">
    /// The DataReader that found a matching DataWriter or had its matching DataWriter cease to
    /// match.
    /// </param>
    /// <param name="status">
    /// SubscriptionMatchedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.SubscriptionMatched" />
    /// <seealso cref="SubscriptionMatchedStatus "/>
    public delegate void SubscriptionMatchedEventHandler(
        AnyDataReader reader,
        SubscriptionMatchedStatus status);
}
