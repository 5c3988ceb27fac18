namespace MelbeVex.Infrastructure.Workflow
{
    /// <summary>
    /// Ice states of the workflow; IceIsEmpty is zero, so the default value is an empty ice.
    /// </summary>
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
        SegmentBegin,
        WorkInProgress,
        RunningPerformance,
        Warmup,
        SetupTechPanel,
        Unknow,
        // The run segment workflow and its clock name the ice states above in their own words.
        IdleTechPanel = IceIsEmpty,
        MorningCountDown = WarmupGroupOnIce,
        SetupResurfacing = IceMachineOnIce,
        WarmUp = SkaterIsPresenting,
        IdleSkater = SkaterInPosition,
        FinishingPerformance = JudgesAreScoring,
        FinishedPerforming = ShowingScores,
        Running = IceIsEmpty,
        Intermission = SetupTechPanel,
        Finisch = SkaterIsPresenting,
        Score = SkaterInPosition,
        Promotion = SkaterPerforming,
        Awards = JudgesAreScoring,
        OutOfTime = ShowingScores,
        GroupStart = WarmupGroupOnIce,
        RinkPrep = IceMachineOnIce,
        Time = 15,
        Stop = 16,
    }
}
