using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// User-defined delegate called when the liveliness of one or more DataWriter matched with this
    /// DataReader has either gone from alive to not-alive, or vice-versa.
    /// </summary>
    /// <param name="reader">
    /// The DataReader whose liveliness of one or more DataWriter has changed.
    /// </param>
    /// <param name="status">
    /// The LivelinessChangedStatus for the current communication status.
    /// </param>
    /// <seealso cref="AnyDataReader.LivelinessChanged" />
    /// <seealso cref="LivelinessChangedStatus"/>
    public delegate void LivelinessChangedEventHandler(
        AnyDataReader reader,
        LivelinessChangedStatus status);
}
