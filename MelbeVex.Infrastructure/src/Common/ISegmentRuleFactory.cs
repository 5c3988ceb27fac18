/*
 * Finds an ISegmentRule for a Segment, and Dispose takes a rule back.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface ISegmentRuleFactory
{
	void Dispose(ISegmentRule rule);
	ISegmentRule FindRuleFrom(Segment segment);
}
