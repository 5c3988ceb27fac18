/*
 * Exposes scoreboard control operations to SignalR clients and relays each call to another
 * implementation of the same interface. Every hub method passes its request unchanged to the
 * object in the ScoreBoardControlHub property and returns that object's Response as is, with no
 * checks or changes of its own. That property is the only state and must be set before any method
 * is called.
 */
using MelbeVex.Infrastructure;
using Microsoft.AspNet.SignalR.Hubs;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;

namespace MelbeVex.HubDispatcher
{
    /// <summary>
    /// Clients address this hub by the name given here, not by the class name.
    /// </summary>
    [HubName("ScoreBoardControlHub")]
    [AuthorizeClientsAttribute(Clients = "FullAccess")]
    public class ScoreBoardDispatcherHub : Microsoft.AspNet.SignalR.Hub, IScoreBoardControlHub
    {
        /// <summary>
        /// Every method dereferences this, so a null value makes each call fail with a
        /// NullReferenceException.
        /// </summary>
        public IScoreBoardControlHub ScoreBoardControlHub { get; set; }
        public Response Clear(ClearRequest request)
        {
            return ScoreBoardControlHub.Clear(request);
        }

        public Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request)
        {
            return ScoreBoardControlHub.PresentAllAthletesOfWarmupGroup(request);
        }

        public Response PresentAutomaticScreens(PresentAutomaticScreenRequest request)
        {
            return ScoreBoardControlHub.PresentAutomaticScreens(request);
        }

        public Response PresentIndividualAthlete(PresentIndividualAthleteRequest request)
        {
            return ScoreBoardControlHub.PresentIndividualAthlete(request);
        }

        public Response PresentIndividualOfficials(PresentIndividualOfficialsRequest request)
        {
            return ScoreBoardControlHub.PresentIndividualOfficials(request);
        }

        public Response PresentResult(PresentResultRequest request)
        {
            return ScoreBoardControlHub.PresentResult(request);
        }

        public Response PresentTeamResult(PresentResultTeamRequest request)
        {
            return ScoreBoardControlHub.PresentTeamResult(request);
        }

        /// <summary>
        /// Unlike the other operations, this one takes the base Request type.
        /// </summary>
        public Response ResendInitDataToScoreboard(Request request)
        {
            return ScoreBoardControlHub.ResendInitDataToScoreboard(request);
        }

        public Response ShowClock(ShowClockRequest request)
        {
            return ScoreBoardControlHub.ShowClock(request);
        }

        public Response ShowVictoryCeremony(PresentVictoryCeremonyRequest request)
        {
            return ScoreBoardControlHub.ShowVictoryCeremony(request);
        }

        public Response UpdateScoreboardNames(UpdateScoreboardNamesRequest request)
        {
            return ScoreBoardControlHub.UpdateScoreboardNames(request);
        }
    }
}
