/*
 * Value sets for the run-segment UI: which segment view is shown, which extra judge column
 * appears, which ranking column applies, and which output device is targeted.
 */
namespace MelbeVex.Ui.RunSegment
{
    public enum RunSegmentViewType
    {
        PreSegmentView,
        RunSegmentMainView,
        PostSegmentView
    }

    public enum DynamicJudgeColumnType
    {
        None,
        Detail,
        Components,
        MajorityDeductions
    }

    public enum RankingColumnType
    {
        ScoreSegment1,
        ScoreSegment2,
        ScoreSegment3,
        ScoreSegment4,
        TotalScore,
        QualificationMark,
        TeamPoints
    }

    public enum DeviceType
    {
        All,
        Announcer,
        SCB,
        TV,
        Expert
    }
}
