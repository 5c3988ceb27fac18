/*
 * Enumerates four kinds of scoreboard message, from segment name to schedule.
 */
namespace MelbeVex.Ui.Scoreboard.Common
{
    public enum ScoreboardMessageType
    {
        SegmentName,
        SeasonsBest,
        SeasonsbestSegment,
        Schedule
    }
}
