/*
 * Prism event that publishes an int value to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendSkaterEvent : PubSubEvent<int>
{
}
