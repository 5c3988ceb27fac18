using System.ComponentModel;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Publisher.ElementJudgeDetails;

namespace ServiceContracts.RunPerformance
{
    /// <summary>
    /// Synchronous operations for running a segment, covering segment state, the start list,
    /// bonuses and messages to judges.
    /// </summary>
    public interface IRunPerformanceManagement
    {
        ChangeSegmentStateResponse ChangeSegmentState(ChangeSegmentStateRequest request);
        GetCurrentCompetitorResponse GetCurrentCompetitor(Request request);
        GetDetailedPerformanceResponse GetDetailedPerformance(Request request);
        GetRunSegmentStateResponse GetRunSegmentState(GetRunSegmentStateRequest request);
        GetRunSegmentStartListResponse GetStartList(GetRunSegmentStartListRequest request);
        Response ResendAllProgramDataToExpert(Request request);
        Response ResetCacheScores(Request request);
        Response SelectSegment(SelectSegmentRequest request);
        Response SelectStartListItem(SelectStartListItemRequest selectStartListItemRequest);
        JudgeExpertGlobalMessageResponse SendJudgeExpertGlobalMessage(JudgeExpertGlobalMessageRequest request);
        JudgeExpertMessageResponse SendJudgeExpertMessage(JudgeExpertMessageRequest request);
        Response SetBonusRunSegment(SetBonusRequest request);
        Response SetIrmRunSegment(SetDsqFlagRequest request);
        UpdateRunSegmentStateResponse UpdateRunSegmentState(UpdateRunSegmentStateRequest request);
    }

    /// <summary>
    /// The Description text is the label shown for each clock phase; note that Warmup is labelled
    /// as getting in position.
    /// </summary>
    public enum ClockType
    {
        [Description("Getting in position")] Warmup, 
        [Description("Performance")] RunPerformance, 
        [Description("Judging")] Judgement, 
        [Description("Warmup Group")] WarmupGroup, 
        [Description("Ice Resurfacing")] IceResurfacing
    }

    public enum StartListSelectionTypes
    {
        Competitor, 
        WarmupGroup, 
        IceResurfacing
    }

    /// <summary>
    /// These states are numbered by position, so a reorder changes the value of any state that has
    /// been serialized.
    /// </summary>
    public enum RunSegmentStatus
    {
        IceIsEmpty, 
        WarmupGroupOnIce, 
        IceMachineOnIce, 
        SkaterIsPresenting, 
        SkaterInPosition, 
        SkaterPerforming, 
        JudgesAreScoring, 
        ShowingScores
    }

    /// <summary>
    /// The actions are numbered implicitly; add new ones at the end so existing values stay the
    /// same.
    /// </summary>
    public enum RunSegmentActions
    {
        PresentSkater, 
        SkaterStopped, 
        StartPerformance, 
        StopPerformance, 
        ShowScores, 
        NextSkater, 
        FinishSegment, 
        Pause, 
        Continue, 
        StartWarmupGroup, 
        StartIceResurfacing, 
        ResetPerformance, 
        Stop, 
        Reset, 
        Adjust, 
        SetStatus,
        StartWarmupDuringJudging,
        StopWarmupDuringJudging
    }
}
