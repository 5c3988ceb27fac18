/*
 * Each member returns a bare Task, so the sender learns only of completion, not a result;
 * ClearRequest and SegmentChangeRequest come from the ScoreBoard namespace.
 */
using ServiceContracts.ScoreBoard;
using System.Threading.Tasks;

namespace ServiceContracts.Television
{
    /// <summary>
    /// Defines methods that are
    /// used by the television screen.
    /// </summary>
    public interface ITelevisionHub
    {
        Task Clear(ClearRequest request);
        /// <summary>
        /// Uses the same request type as the timing feed's segment change calls for scoreboard and
        /// television.
        /// </summary>
        Task SegmentChange(SegmentChangeRequest request);
        Task ShowAutomaticScreen(ShowAutomaticScreenRequest request);
        Task ShowIndividualAthlete(ShowIndividualAthletesRequest request);
        Task ShowIndividualJudges(ShowIndividualJudgesRequest request);
        /// <summary>
        /// Shares ShowResultTeamRequest with the timing feed's ShowIntermediateResultTeam.
        /// </summary>
        Task ShowIntermediateResultTeam(ShowResultTeamRequest request);
        Task ShowPresentSkaterScreen(ShowPresentSkaterRequest request);
        Task ShowResultSkaterScreen(ShowResultsSkaterRequest request);
        Task ShowTopXAthletes(ShowTopXAthletesRequest request);
        Task ShowVictoryCeremony(ShowVictoryCeremonyRequest request);
        Task ShowWarmupGroup(ShowWarmupGroupRequest request);
    }
}
