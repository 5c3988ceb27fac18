/*
 * Defines integer codes for the screens a scoreboard can show, with None as the zero default.
 */
namespace MelbeVex.Infrastructure.Event.Scoreboard
{
    public enum ScoreboardScreenType
    {
        None = 0,
        ShowName,
        CompleteScore,
        IntermediateResults,
        TeamIntermediateResult,
        CompetitionTitle,
        ShowClock,
        ClearClock,
        Clear,
        Schedule,
        StartList,
        SegmentResult,
        TeamResult,
        WarmupGroup,
        Officials,
        Judges,
        SeasonBests,
        SeasonBestsInSegment,
        SkaterNames,
        /// <summary>
        /// Values are implicit, so ShowName is 1 and Athlete ends at 20.
        /// </summary>
        ScoreboardNames,
        Athlete,
    }
}
