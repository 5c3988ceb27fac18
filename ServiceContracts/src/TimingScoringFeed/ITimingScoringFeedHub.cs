/*
 * Feed operations that mostly come in ScoreBoard and Television pairs sharing one request type,
 * plus topic senders and environment and publisher mode queries. Void members give the caller no
 * result, while the Send...Topics members return a Response.
 */
using ServiceContracts.ScoreBoard;

namespace ServiceContracts.TimingScoringFeed
{
    public interface ITimingScoringFeedHub
    {
        /// <summary>
        /// Clean takes a base Request while Clear takes a ClearRequest, so they are separate
        /// operations with different inputs.
        /// </summary>
        void Clean(Request request);
        void Clear(ClearRequest request);
        void ClearScoreBoard(ClearRequest request);
        GetPublisherModeResponse GetPublisherMode(Request request);
        PublisherEnvironmentResponse GetTimingScoringFeedEnvironment(PublisherEnvironmentRequest request);
        void ReInit(Request request);
        void SegmentChangeScoreBoard(SegmentChangeRequest request);
        void SegmentChangeTelevision(SegmentChangeRequest request);
        Response SendAllCompetitionTopics(SendAllCompetitionTopicsRequest request);
        Response SendCommonCodesTopics(SendCommonCodesTopicsRequest request);
        Response SendMedalPresenterTopics(SendMedalPresenterTopicsRequest request);
        /// <summary>
        /// Official and non-official segment result topics share SendSegmentResultTopicsRequest, so
        /// the method chosen, not the request, sets the kind.
        /// </summary>
        Response SendSegmentResultOfficialTopics(SendSegmentResultTopicsRequest request);
        Response SendSegmentResultTopics(SendSegmentResultTopicsRequest request);
        Response SendSegmentStartListTopics(SendSegmentStartListTopicsRequest request);
        void ShowAutomaticScreenScoreBoard(ShowAutomaticScreenRequest request);
        void ShowAutomaticScreenTelevision(ShowAutomaticScreenRequest request);
        /// <summary>
        /// Television.ShowIndividualAthletesRequest is namespace-qualified, and the scoreboard and
        /// television variants both take it.
        /// </summary>
        void ShowIndividualAthleteScoreBoard(Television.ShowIndividualAthletesRequest request);
        void ShowIndividualAthleteTelevision(Television.ShowIndividualAthletesRequest request);
        void ShowIndividualJudgesScoreBoard(ShowIndividualJudgesRequest request);
        void ShowIndividualJudgesTelevision(ShowIndividualJudgesRequest request);
        /// <summary>
        /// This and the next two members have no scoreboard or television pair.
        /// </summary>
        void ShowIntermediateResultTeam(ShowResultTeamRequest request);
        void ShowPresentSkaterScreen(ShowPresentSkaterRequest request);
        void ShowResultSkaterScreen(ShowResultsSkaterRequest request);
        void ShowTopXAthletesScoreBoard(Television.ShowTopXAthletesRequest request);
        void ShowTopXAthletesTelevision(Television.ShowTopXAthletesRequest request);
        void ShowVictoryCeremonyScoreBoard(ShowVictoryCeremonyRequest request);
        void ShowVictoryCeremonyTelevision(ShowVictoryCeremonyRequest request);
        void ShowWarmupGroupScoreBoard(ShowWarmupGroupRequest send);
        void ShowWarmupGroupTelevision(ShowWarmupGroupRequest send);
    }
}
