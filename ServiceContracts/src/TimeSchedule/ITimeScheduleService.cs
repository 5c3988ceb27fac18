/*
 * All synchronous: reads a segment schedule, an event time schedule and warmup groups, and saves a
 * segment schedule.
 */
namespace ServiceContracts.TimeSchedule
{
    public interface ITimeScheduleService
    {
        GetSegmentScheduleResponse GetSegmentSchedule(GetSegmentScheduleRequest request);
        GetTimeScheduleForCompetitionResponse GetTimeScheduleForEvent(GetTimeScheduleForCompetitionRequest request);
        GetWarmupGroupsResponse GetWarmupGroups(GetWarmupGroupRequest request);
        SaveSegmentScheduleResponse SaveSegmentSchedule(SaveSegmentScheduleRequest request);
    }
}
