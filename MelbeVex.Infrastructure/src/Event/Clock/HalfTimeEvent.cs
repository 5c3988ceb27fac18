/*
 * Prism event with a bool payload; its empty constructor adds nothing to the base.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Clock;

public class HalfTimeEvent : PubSubEvent<bool>
{
    public HalfTimeEvent()
    {
    }
}
