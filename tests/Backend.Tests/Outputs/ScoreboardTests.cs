using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The arena scoreboard (part 031). Its control hub is behind the scoreboard licence (the refusal is
/// FederationScoreboardTests'); its settings hub keeps the name lengths of a competition.
/// </summary>
[Collection("Backend")]
public class ScoreboardTests
{
    private readonly BackendFixture _fixture;

    public ScoreboardTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    [Fact]
    public async Task Scoreboard_name_lengths_are_stored_with_the_competition_settings()
    {
        var competitions = await Hub(c => c.GetCompetitionOnlyHub());
        var saved = await competitions.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Lengths Cup", ShortName = "LC", Place = "Bern", StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 2) } });
        var settings = await Hub(c => c.GetScoreBoardSettingsHub());
        var request = new LoadScbSettingsRequest { CompetitionId = saved.Detail.Id };

        var unsaved = await settings.Invoke<LoadScbSettingsResponse>("GetScoreboardLengthSettings", request);
        await settings.Invoke<Response>("SaveScoreboardLengthSettings", new SaveScbSettingsRequest { CompetitionId = saved.Detail.Id, ScoreboardShortNameLength = "8", ScoreboardMediumNameLength = "14", ScoreboardLongNameLength = "22" });
        var stored = await settings.Invoke<LoadScbSettingsResponse>("GetScoreboardLengthSettings", request);

        Assert.Null(unsaved.ScoreboardShortNameLength);
        Assert.Equal(saved.Detail.Id, stored.CompetitionId);
        Assert.Equal(("8", "14", "22"), (stored.ScoreboardShortNameLength, stored.ScoreboardMediumNameLength, stored.ScoreboardLongNameLength));
    }
}
