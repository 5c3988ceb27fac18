/*
 * Prism aggregator event that carries one integer payload to each subscriber when published.
 */
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Scoring
{
    public class ScoringResendSegmentEvent : PubSubEvent<int>
    {
    }
}
