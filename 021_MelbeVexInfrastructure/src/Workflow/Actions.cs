namespace MelbeVex.Infrastructure.Workflow
{
    /// <summary>
    /// Operator actions that drive the performance workflow. Values are implicit from zero, so
    /// reordering or inserting members changes any persisted or transmitted numbers.
    /// </summary>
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
        StartRun,
        StopRun,
        StartWarmup,
        StopWarmup,
        SelectSkater,
        StartLineup,
        PublishLastResult,
        ForceToIdle,
        RegisterPerformanceIsFinished,
        SelectSkaterWithoutClock,
        StartClocks,
        ConfigureReady,
        CurrentCompetitorDone,
        IceIsReady,
        Init,
        Irm,
        LoadNoEntry,
        Perform,
        ScoringDone,
    }
}
