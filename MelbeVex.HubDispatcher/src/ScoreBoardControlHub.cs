/*
 * A SignalR hub whose callable methods each pass the request unchanged to the
 * IScoreBoardControlHub held in ScoreBoardController and return that object's Response as is. The
 * hub adds no logic of its own, so the scoreboard behaviour lives entirely in whichever
 * implementation is assigned to the property, and that property must be set before any hub method
 * runs.
 */
using MelbeVex.Infrastructure;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;

namespace MelbeVex.HubDispatcher
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class ScoreBoardControlHub : Microsoft.AspNetCore.SignalR.Hub, IScoreBoardControlHub
    {
        #region Fields and Properties
        /// <summary>
        /// Delegation target for every call; it is a public settable property, null unless
        /// assigned, and while null each method below throws NullReferenceException.
        /// </summary>
        public IScoreBoardControlHub ScoreBoardController { get; set; }
        #endregion Fields and Properties

        #region Callable Methods
        /// <summary>
        /// Method names and signatures mirror IScoreBoardControlHub, which this hub also
        /// implements, so it can stand in wherever that interface is expected.
        /// </summary>
        public Response Clear(ClearRequest request)
        {
            return ScoreBoardController.Clear(request);
        }

        public Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request)
        {
            return ScoreBoardController.PresentAllAthletesOfWarmupGroup(request);
        }

        public Response PresentAutomaticScreens(PresentAutomaticScreenRequest request)
        {
            return ScoreBoardController.PresentAutomaticScreens(request);
        }

        public Response PresentIndividualAthlete(PresentIndividualAthleteRequest request)
        {
            return ScoreBoardController.PresentIndividualAthlete(request);
        }

        public Response PresentIndividualOfficials(PresentIndividualOfficialsRequest request)
        {
            return ScoreBoardController.PresentIndividualOfficials(request);
        }

        public Response PresentResult(PresentResultRequest request)
        {
            return ScoreBoardController.PresentResult(request);
        }

        public Response PresentTeamResult(PresentResultTeamRequest request)
        {
            return ScoreBoardController.PresentTeamResult(request);
        }

        /// <summary>
        /// Takes the base Request type rather than a dedicated request class.
        /// </summary>
        public Response ResendInitDataToScoreboard(Request request)
        {
            return ScoreBoardController.ResendInitDataToScoreboard(request);
        }

        public Response ShowClock(ShowClockRequest request)
        {
            return ScoreBoardController.ShowClock(request);
        }

        public Response ShowVictoryCeremony(PresentVictoryCeremonyRequest request)
        {
            return ScoreBoardController.ShowVictoryCeremony(request);
        }

        public Response UpdateScoreboardNames(UpdateScoreboardNamesRequest request)
        {
            return ScoreBoardController.UpdateScoreboardNames(request);
        }
        #endregion Callable Methods
    }
}
