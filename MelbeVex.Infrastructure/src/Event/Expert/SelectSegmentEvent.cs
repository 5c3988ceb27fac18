/*
 * Prism event with a Segment payload, separate from ExpertResendSegmentEvent because Prism keys
 * events by type.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class SelectSegmentEvent : PubSubEvent<Segment>
{
}
