using System;

namespace DradeZa.Feed.Infrastructure.Models.Rsc;

/// <summary>
/// Tournament code, season and competition code of an event, the prefix of tournament node ids.
/// </summary>
public class TournamentSeasonCompetition
{
    public TournamentSeasonCompetition(string tournamentCode, int season, string competitionCode)
    {
        TournamentCode = tournamentCode;
        Season = season;
        CompetitionCode = competitionCode;
    }

    public string TournamentCode { get; }

    public int Season { get; }

    public string CompetitionCode { get; }
}

/// <summary>
/// Event codes whose tournament, season and competition code are known without an event
/// context. No such codes are configured, so every lookup fails; callers pass the event itself.
/// </summary>
public static class StaticEventCodeMapping
{
    public static TournamentSeasonCompetition GetTournamentSeasonCompetition(string eventCode)
    {
        throw new NotSupportedException($"No tournament, season and competition are known for event code '{eventCode}'; use the event context instead.");
    }
}
