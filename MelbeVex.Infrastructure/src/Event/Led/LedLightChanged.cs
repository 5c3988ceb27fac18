/*
 * Prism aggregator event that carries one boolean value from the publisher to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Led;

public class LedLightChanged : PubSubEvent<bool>
{
}
