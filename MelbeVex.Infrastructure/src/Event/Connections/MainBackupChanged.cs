/*
 * Prism event that publishes a bool value to its subscribers.
 */
using Prism.Events;
using ServiceContracts.Publisher;

namespace MelbeVex.Infrastructure.Event.Connections;

public class MainBackupChanged : PubSubEvent<bool>
{
}
