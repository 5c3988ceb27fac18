/*
 * Result event kinds with explicit, gapped values: 15, 21, 24, 25, 27, 30 and 34 to 36 are unused.
 * A member's value therefore cannot be inferred from its position, and each member must keep the
 * number it has.
 */
namespace MelbeVex.Infrastructure.Event.Results;

public enum ResultType
{
    TechnicalPanelInput = 0,
    JudgesInput = 1,
    CompleteScore = 2,
    SegmentChanged = 3,
    ShowName = 4,
    Official = 5,
    Deduction = 6,
    StartListChanged = 7,
    CurrentSkaterChanged = 8,
    Scoring = 9,
    StartPerformance = 10,
    StopPerformance = 11,
    AbortPerformance = 12,
    Next = 13,
    StatusChanged = 14,
    FrozenResultsReleased = 16,
    FrozenResultsReleasedStartListSegment = 17,
    PreScoreDataChanged = 18,
    CompetitionDataChanged = 19,
    CompetitionCreated = 20,
    RankingChanged = 22,
    ScoreChanged = 23,
    LastWarmUp = 26,
    SegmentFinished = 28,
    SegmentAbort = 29,
    Finalized = 31,
    ResccinDone = 32,
    // The name the timing and scoring feed listens for.
    CompetitorSubs = 33,
    GroupScored = 37,
}
