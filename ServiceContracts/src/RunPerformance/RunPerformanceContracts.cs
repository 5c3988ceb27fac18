/*
 * Declares the synchronous run-performance management contract and the enums for clock kinds,
 * start-list selection, run-segment status and run-segment actions. Each IRunPerformanceManagement
 * member takes one request object and returns its response directly rather than a Task, so callers
 * block until the result is ready. The enums use implicit numbering for their first members and
 * explicit values for later ones, so each member's integer depends on both declaration order and
 * those assignments.
 */
using System.ComponentModel;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Publisher.ElementJudgeDetails;

namespace ServiceContracts.RunPerformance
{
    /// <summary>
    /// GetCurrentCompetitor, GetDetailedPerformance, ResendAllProgramDataToExpert and
    /// ResetCacheScores take the shared Request type rather than a dedicated request class.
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
        /// <summary>
        /// The only member whose parameter is named after its type rather than request; the
        /// contract is otherwise unaffected.
        /// </summary>
        Response SelectStartListItem(SelectStartListItemRequest selectStartListItemRequest);
        JudgeExpertGlobalMessageResponse SendJudgeExpertGlobalMessage(JudgeExpertGlobalMessageRequest request);
        JudgeExpertMessageResponse SendJudgeExpertMessage(JudgeExpertMessageRequest request);
        Response SetBonusRunSegment(SetBonusRequest request);
        /// <summary>
        /// Takes a SetDsqFlagRequest although the method name says Irm, so the request type, not
        /// the name, defines what the caller sends.
        /// </summary>
        Response SetIrmRunSegment(SetDsqFlagRequest request);
        UpdateRunSegmentStateResponse UpdateRunSegmentState(UpdateRunSegmentStateRequest request);
    }

    /// <summary>
    /// The seven described members are implicitly 0 to 6, so GrayTimer = 7 continues the sequence;
    /// no member from GrayTimer onward has a Description attribute.
    /// </summary>
    public enum ClockType
    {
        [Description("Getting in position")] Warmup, 
        [Description("Performance")] RunPerformance, 
        [Description("Judging")] Judgement, 
        [Description("Warmup Group")] WarmupGroup, 
        [Description("Ice Resurfacing")] IceResurfacing,
        [Description("Technical Controller")] TechnicalController,
        [Description("Skater Reaction")] SkaterReaction,
        GrayTimer = 7,
        YellowTimer = 8,
        Program = 9,
        CompetitionSegment = 10,
        Start = 11,
        Good = 12,
        Miss = 13,
        Ready = 14,
    }

    /// <summary>
    /// Competitor, WarmupGroup and IceResurfacing are 0 to 2, so None is 3 rather than 0, and a
    /// default-initialised value is Competitor.
    /// </summary>
    public enum StartListSelectionTypes
    {
        Competitor, 
        WarmupGroup, 
        IceResurfacing,
        None = 3,
        Program = 4,
        CompetitionSegment = 5,
        CurrentSkater = 6,
    }

    /// <summary>
    /// The eight on-ice states are implicitly 0 to 7 (ShowingScores is 7), and the explicit members
    /// from NotSet = 8 to Finished = 22 continue without a gap.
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
        ShowingScores,
        NotSet = 8,
        Default = 9,
        Unknown = 10,
        Scheduled = 11,
        Warmup = 12,
        Start = 13,
        Started = 14,
        Paused = 15,
        LateTime = 16,
        SkateOff = 17,
        Validation = 18,
        StartListChanged = 19,
        StartListConfirmed = 20,
        End = 21,
        Finished = 22,
    }

    /// <summary>
    /// Implicit members run from PresentSkater = 0 to StopWarmupDuringJudging = 17. The explicit
    /// values then leave 20 and 24 unassigned, so casting either number gives a value that
    /// Enum.IsDefined rejects.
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
        StopWarmupDuringJudging,
        Start = 18,
        StartSegment = 19,
        Warmup = 21,
        EndWarmup = 22,
        EndWarmupGroup = 23,
        IceResurfacingEnded = 25,
        Restart = 26,
        End = 27,
        Validate = 28,
        Verify = 29,
        Approve = 30,
        Publish = 31,
        DownloadResults = 32,
        DetaySetsLeft = 33,
        StartFocusJudgesDetails = 34,
    }
}
