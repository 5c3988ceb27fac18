/*
 * Defines integer codes for kinds of change to a segment.
 */
namespace MelbeVex.Infrastructure.Event.Segments
{
    public enum SegmentChangeType
    {
        ClockChanged,
        JudgeInformationChanged,
        ScheduleStatusChanged,
        SegmentPropertiesChanged,
        SegmentScheduleHasChanged,
        PositionsHaveChanged,
        Generate = 6,
        /// <summary>
        /// Processing jumps from 6 to 9, leaving 7 and 8 without a member.
        /// </summary>
        Processing = 9,
        EnabledForTournament = 10,
        DisabledForTournament = 11,
    }
}
