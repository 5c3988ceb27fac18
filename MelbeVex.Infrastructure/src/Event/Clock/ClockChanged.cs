/*
 * Prism event that hands a ClockInformation snapshot to each subscriber when published.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Clock;

public class ClockChanged : PubSubEvent<ClockInformation>
{
}
