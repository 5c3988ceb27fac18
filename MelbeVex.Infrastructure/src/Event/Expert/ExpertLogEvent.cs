/*
 * Prism aggregator event whose subscribers each receive one string payload per publish.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertLogEvent : PubSubEvent<string>
{
}
