/*
 * Prism event that reuses the ResultInformation payload shared with the result-change events.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Results;

public class SkaterPresented : PubSubEvent<ResultInformation>
{
}
