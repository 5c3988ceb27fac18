/*
 * Whether a segment schedule is calculated automatically, value 0, or set manually, value 1.
 */
namespace MelbeVex.Infrastructure.DomainModel.TimeSchedule;

public enum SegmentScheduleCalculationMode
{
    Auto = 0,
    Manual = 1
}
