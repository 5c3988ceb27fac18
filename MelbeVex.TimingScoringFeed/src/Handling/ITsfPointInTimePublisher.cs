/*
 * Declares on-demand publishes keyed by competition event id, plus one start list by segment id.
 */
namespace MelbeVex.TimingScoringFeed.Handling
{
    public interface ITsfPointInTimePublisher
    {
        void PublishAllStateInfo(int competitionEventId);

        void PublishCommonCodes(int competitionEventId);

        void PublishMedalPresenter(int competitionEventId);

        void PublishSegmentStartList(int segmentId);
    }
}
