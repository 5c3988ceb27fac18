/*
 * Prism event that publishes a Segment to its subscribers.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendSegmentEvent : PubSubEvent<Segment>
{
}
