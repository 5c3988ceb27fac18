/*
 * Declares the scoreboard contracts: a synchronous control interface whose calls return a
 * Response, a Task-based interface of display commands, a settings interface for scoreboard
 * length, and enums for clearing, screen choice and ceremony placement. Clear and ShowClock appear
 * in both the control and the display interface with the same request types. The other
 * present/show pairs use separate request classes on each side.
 */
using System;
using System.Threading.Tasks;
using ServiceContracts.Television;

namespace ServiceContracts.ScoreBoard
{
    public interface IScoreBoardControlHub
    {
        Response Clear(ClearRequest request);
        Response PresentAllAthletesOfWarmupGroup(PresentWarmupGroupRequest request);
        Response PresentAutomaticScreens(PresentAutomaticScreenRequest request);
        Response PresentIndividualAthlete(PresentIndividualAthleteRequest request);
        Response PresentIndividualOfficials(PresentIndividualOfficialsRequest request);
        Response PresentResult(PresentResultRequest request);
        Response PresentTeamResult(PresentResultTeamRequest request);
        Response ResendInitDataToScoreboard(Request request);
        Response ShowClock(ShowClockRequest request);
        Response ShowVictoryCeremony(PresentVictoryCeremonyRequest request);
        Response UpdateScoreboardNames(UpdateScoreboardNamesRequest request);
    }

    /// <summary>
    /// Every member returns a bare Task with no result, unlike IScoreBoardControlHub, whose calls
    /// return a Response synchronously.
    /// </summary>
    public interface IScoreBoardHub
    {
        Task Clear(ClearRequest request);
        Task RefreshScoreboardNames(ScoreboardNamesRequest request);
        Task SegmentChange(SegmentChangeRequest request);
        Task ShowAutomaticScreen(ShowAutomaticScreenRequest request);
        Task ShowClock(ShowClockRequest request);
        Task ShowIndividualAthlete(ShowIndividualAthletesRequest request);
        Task ShowIndividualJudges(ShowIndividualJudgesRequest request);
        Task ShowIntermediateResultTeam(ShowResultTeamRequest request);
        Task ShowPresentSkaterScreen(ShowPresentSkaterRequest request);
        Task ShowResultSkaterScreen(ShowResultsSkaterRequest request);
        Task ShowVictoryCeremony(ShowVictoryCeremonyRequest request);
        Task ShowWarmupGroup(ShowWarmupGroupRequest request);
    }

    public interface IScoreBoardSettingsHub
    {
        LoadScbSettingsResponse GetScoreboardLengthSettings(LoadScbSettingsRequest request);
        Response SaveScoreboardLengthSettings(SaveScbSettingsRequest request);
    }

    /// <summary>
    /// CompetitorId is nullable, so a target may carry a Medal placement without any competitor
    /// attached.
    /// </summary>
    public interface IVictoryCeremonySendTarget
    {
        Int32? CompetitorId { get; }
        Place Medal { get; }
    }

    public enum ClearType
    {
        /// <summary>
        /// Numbered 0 to 3 in the order written, so All is the default value.
        /// </summary>
        All, ClockOnly, Screen, Layout,
    }

    /// <summary>
    /// Implicit members run from Schedule = 0 to IntermediateIndividual = 13, so CurrentResult = 16
    /// leaves 14 and 15 unassigned.
    /// </summary>
    public enum Screen
    {
        Schedule, 
        StartList, 
        Officials, 
        Judges, 
        CompetitionTitle, 
        SeasonBests, 
        SeasonBestsInSegment, 
        IntermediateResults, 
        SegmentResult, 
        TeamIntermediateResult, 
        TeamResult, 
        WarmupGroup,
        ResultAthlete,
        IntermediateIndividual,
        CurrentResult = 16,
        ResultsTeamMedal = 17,
        RankLineThrower = 18,
    }
    
    /// <summary>
    /// Title = 5 is declared before Fourth = 4, so declaration order differs from numeric order;
    /// Enum.GetValues sorts members by value and returns Fourth before Title.
    /// </summary>
    public enum Place
    {
        Podium = 0,
        Gold = 1,
        Silver = 2,
        Bronze = 3,
        Title = 5,
        Fourth = 4,
        NextEntranceWinnerName = 6,
    }
}
