/*
 * Prism event that publishes a KeepAliveStatus value to its subscribers.
 */
using Prism.Events;
using ServiceContracts.Publisher;

namespace MelbeVex.Infrastructure.Event.Connections;

public class KeepAliveChanged : PubSubEvent<KeepAliveStatus>
{
}
