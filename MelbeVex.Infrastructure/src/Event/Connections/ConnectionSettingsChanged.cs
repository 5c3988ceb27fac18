/*
 * Prism event that publishes a ConnectionType value to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Connections;

public class ConnectionSettingsChanged : PubSubEvent<ConnectionType>
{
}
