/*
 * Defines integer codes for workflow actions, most counting up implicitly from 0 with some pinned.
 */
namespace MelbeVex.Infrastructure.Workflow
{
    public enum Actions
    {
        PresentSkater,
        SkaterStopped,
        StartPerformance,
        StopPerformance,
        ShowScores,
        NextSkater,
        ChangeSegment,
        ChangeScheduleOrderId,
        StartWarmupGroup,
        StartIceResurfacing,
        Pause,
        Stop,
        Continue,
        ResetPerformance,
        Reset,
        Adjust,
        SetStatus,
        StartWarmupDuringJudging,
        StopWarmupDuringJudging,
        Interrupt,
        /// <summary>
        /// Interrupt is implicitly 19, so pinning SelectSkater at 24 leaves 20 to 23 without a
        /// member.
        /// </summary>
        SelectSkater = 24,
        ForceToIdle = 27,
        SelectSkaterWithoutClock = 29,
        /// <summary>
        /// StartClocks follows the pinned 29 and is therefore 30.
        /// </summary>
        StartClocks,
        LoadNoEntry = 36,
    }
}
