/*
 * Prism aggregator event that passes a CompetitorResult payload to every subscriber on publish.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendElementEvent : PubSubEvent<CompetitorResult>
{
}
