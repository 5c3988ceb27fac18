/*
 * Prism event that publishes a CompetitorResult to its subscribers.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendGoeEvent : PubSubEvent<CompetitorResult>
{
}
