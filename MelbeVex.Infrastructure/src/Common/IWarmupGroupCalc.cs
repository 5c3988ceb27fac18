/*
 * Computes warm-up groups as an int array from a participant count and a segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface IWarmupGroupCalc
{
	int[] CreateWarmupGroupsFor(int participantCount, Segment segment);
}
