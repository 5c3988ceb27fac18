/*
 * Auto or Manual schedule calculation; Auto is 0 and the default.
 */
namespace ServiceContracts.TimeSchedule
{
    public enum SegmentScheduleCalculationModeDto
    {
        Auto,
        Manual
    }
}
