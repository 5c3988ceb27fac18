/*
 * Prism event that publishes a ComConnectionType value to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Connections;

public class ComConnectionSettingsChanged : PubSubEvent<ComConnectionType>
{
}
