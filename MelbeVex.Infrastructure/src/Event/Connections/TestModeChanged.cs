/*
 * Prism event that publishes a TestModeStatus value to its subscribers.
 */
using Prism.Events;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.Event.Connections;

public class TestModeChanged : PubSubEvent<TestModeStatus>
{
}
