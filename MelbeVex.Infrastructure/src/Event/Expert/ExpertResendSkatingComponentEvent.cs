/*
 * Prism event with a CompetitorResult payload, kept as its own type so its subscribers stay
 * separate.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendSkatingComponentEvent : PubSubEvent<CompetitorResult>
{
}
