using System;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Scoreboard;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.ScoreBoard;
using Response = ServiceContracts.Response;

namespace MelbeVex.Settings;

/// <summary>
/// The scoreboard name lengths of the competition's settings. The maps between the competition and
/// the requests are the settings profile's (CompetitionEvent to LoadScbSettingsResponse,
/// SaveScbSettingsRequest onto ScoreboardCompetition).
/// </summary>
[AuthorizeClients(Clients = "FullAccess")]
public class ScoreBoardSettingsHub : Hub, IScoreBoardSettingsHub
{
    public IMapper Mapper { get; set; }

    public IScoreboardLengthCache ScoreboardLengthCache { get; set; }

    public ISessionManager SessionManager { get; set; }

    /// <summary>
    /// Settings without a scoreboard row yet give empty lengths.
    /// </summary>
    public LoadScbSettingsResponse GetScoreboardLengthSettings(LoadScbSettingsRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var competitionEvent = session.Get<CompetitionEvent>(request.CompetitionId);
            var response = Mapper.Map<LoadScbSettingsResponse>(competitionEvent);
            transaction.Rollback();

            return response;
        }
    }

    /// <summary>
    /// The scoreboard row is created on first save. The saved lengths also go to the length cache,
    /// so the next names sent to the scoreboard use them.
    /// </summary>
    public Response SaveScoreboardLengthSettings(SaveScbSettingsRequest request)
    {
        using(var session = SessionManager.GetSession())
        using(var transaction = session.BeginTransaction())
        {
            var competitionSetting = session.Get<CompetitionEvent>(request.CompetitionId).CompetitionSetting;
            competitionSetting.Scoreboard ??= new ScoreboardCompetition(competitionSetting);
            Mapper.Map(request, competitionSetting.Scoreboard);
            session.SaveOrUpdate(competitionSetting);
            transaction.Commit();

            ScoreboardLengthCache.SetLengthScoreboardNames(new ScoreboardLengthDto
            {
                ShortLength = Convert.ToInt32(competitionSetting.Scoreboard.ScoreboardLengthShort),
                MediumLength = Convert.ToInt32(competitionSetting.Scoreboard.ScoreboardLengthMedium),
                LongLength = Convert.ToInt32(competitionSetting.Scoreboard.ScoreboardLengthLong)
            });
        }

        return new Response();
    }
}
