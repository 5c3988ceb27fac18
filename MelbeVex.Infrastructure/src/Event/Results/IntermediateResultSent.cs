/*
 * Prism aggregator event that carries a single boolean payload to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Results;

public class IntermediateResultSent : PubSubEvent<bool>
{
}
