using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.ServiceContract.Builders
{
    /// <summary>
    /// Builds the tournament node ids and session codes of an event from RSC codes.
    /// </summary>
    public interface ITournamentNodeIdBuilder
    {
        string BuildParentTournamentNodeId(string competitionCode, string group, string rsc34);

        string CheckForEventUnitTreatmentException(string rsc, string group);

        string ToEnhancedTournamentNodeId(string rsc34, IEvent @event, string suffix = null);

        string ToEnhancedTournamentNodeId(string rsc34, string eventCode, string suffix);

        string ToEnhancedSessionCode(string sessionCode, IEvent @event);

        string GetTournamentId(IEvent @event);

        string GetSeasonId(IEvent @event);

        string GetCompetitionId(IEvent @event);
    }
}
