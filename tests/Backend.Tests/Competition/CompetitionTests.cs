using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Competition;

/// <summary>
/// Competition management (part 013) through 076's client against the backend's MariaDB.
/// </summary>
[Collection("Backend")]
public class CompetitionTests
{
    private readonly BackendFixture _fixture;

    public CompetitionTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    [Fact]
    public async Task A_saved_competition_is_listed_with_its_settings()
    {
        var hub = await Hub(c => c.GetCompetitionOnlyHub());

        var saved = await hub.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Spring Trophy", ShortName = "ST", Place = "Oslo", StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 3) } });
        var settings = await hub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = saved.Detail.SettingsId });

        Assert.True(saved.Detail.Id > 0);
        Assert.Contains(settings.Settings, s => s.SettingsId.Id == saved.Detail.SettingsId && s.DisplayName == "Spring Trophy");
        Assert.Equal("Spring Trophy", Assert.Single(list.Competitions).Name);
    }
}
