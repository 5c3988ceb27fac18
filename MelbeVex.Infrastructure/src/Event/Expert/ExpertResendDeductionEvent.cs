/*
 * Prism aggregator event that hands a CompetitorResult instance to each subscriber when published.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Expert;

public class ExpertResendDeductionEvent : PubSubEvent<CompetitorResult>
{
}
