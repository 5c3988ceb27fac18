/*
 * Prism aggregator event that delivers a single string payload to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertEchoEvent : PubSubEvent<string>
{
}
