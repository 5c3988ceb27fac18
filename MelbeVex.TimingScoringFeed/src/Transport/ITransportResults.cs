/*
 * Declares result publishing at two scopes: the PublishAll methods cover a whole competition
 * setting, while the others target one segment or category within a competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportResults
    {
        void PublishResult(CompetitionSetting competitionSetting, Segment segment);

        void PublishAllResults(CompetitionSetting competitionSetting);

        /// <summary>
        /// isPostSegment defaults to false, so the post-segment case needs true passed explicitly.
        /// </summary>
        void PublishAllRankings(CompetitionSetting competitionSetting, bool isPostSegment = false);

        void PublishAllCumulativeResults(CompetitionSetting competitionSetting, bool isPostSegment = false);

        void PublishCumulativeResult(CompetitionEvent competitionEvent, Segment segment, bool isPostSegment = false);

        void PublishRanking(CompetitionEvent competitionEvent, Category category, bool isPostSegment = false);

        void PublishStartList(CompetitionEvent competitionEvent, Segment segment);
    }
}
