/*
 * Synchronous commands that choose what the television output presents, such as athletes,
 * officials, results and ceremonies, using request types partly from the ScoreBoard namespace.
 */
using ServiceContracts.ScoreBoard;

namespace ServiceContracts.Television
{
    public interface ITelevisionControlHub
    {
        Response Clear(ClearRequest request);
        Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request);
        Response PresentAutomaticScreens(PresentAutomaticScreenRequest request);
        Response PresentIndividualAthlete(PresentIndividualAthleteRequest request);
        Response PresentIndividualOfficials(PresentIndividualOfficialsRequest request);
        Response PresentResult(PresentResultRequest request);
        Response PresentTeamResult(PresentResultTeamRequest request);
        Response PresentTopXAthletes(PresentTopXRequest request);
        Response PresentVictoryCeremony(PresentVictoryCeremonyRequest request);
        /// <summary>
        /// Takes only a base Request, so it carries nothing beyond what Request itself holds.
        /// </summary>
        Response ResendInitDataToTelevision(Request request);
    }
}
