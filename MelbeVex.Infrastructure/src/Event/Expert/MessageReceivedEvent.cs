/*
 * Prism event that publishes a MessageInfoDto to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class MessageReceivedEvent : PubSubEvent<MessageInfoDto>
{
}
