/*
 * Creates a SegmentSchedule for a segment, with an overload that takes a setNoTimesCalculatedFlag
 * bool.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Infrastructure.Common;
public interface ISegmentScheduleCalc
{
	SegmentSchedule CreateTimeSchedule(Segment segment);
	SegmentSchedule CreateTimeSchedule(Segment segment, bool setNoTimesCalculatedFlag);
}
