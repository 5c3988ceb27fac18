/*
 * Defines integer codes for workflow states, with IceIsEmpty at 0.
 */
namespace MelbeVex.Infrastructure.Workflow
{
    public enum States
    {
        IceIsEmpty,
        WarmupGroupOnIce,
        IceMachineOnIce,
        SkaterIsPresenting,
        SkaterInPosition,
        SkaterPerforming,
        JudgesAreScoring,
        ShowingScores,
        IceBreak,
        /// <summary>
        /// After IceBreak at 8 this jumps to 13, so Unknow is 14.
        /// </summary>
        SetupTechPanel = 13,
        Unknow,
    }
}
