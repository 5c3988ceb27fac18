using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The arena scoreboard (part 031). Its control hub is behind the scoreboard licence (the refusal is
/// FederationScoreboardTests'), its screens go to clients connected as SCB in the Olympic user mode;
/// in the scoreboard user mode the connection list names the scoreboard instead of the television;
/// its settings hub keeps the name lengths of a competition.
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

    [Fact]
    public async Task With_the_scoreboard_licence_in_the_olympic_mode_a_client_connected_as_SCB_receives_the_screens()
    {
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Olympic, PermissionForFeature.Scoreboard));
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        await using var scoreboard = backend.CreateClient("SCB");
        var screens = await BackendProcess.ConnectedAsync(scoreboard.GetOrCreate("ScoreBoardHub"));
        var warmup = new TaskCompletionSource<ShowWarmupGroupRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        var clock = new TaskCompletionSource<ShowClockRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        screens.On<ShowWarmupGroupRequest>("ShowWarmupGroup", screen => warmup.TrySetResult(screen));
        screens.On<ShowClockRequest>("ShowClock", screen => clock.TrySetResult(screen));
        await (await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub())).Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());

        await (await BackendProcess.ConnectedAsync(client.GetScoreBoardControlHub())).Invoke<Response>("PresentAllAthletesOfWarmupGroup", new PresentWarmupGroupRequest { SegmentId = RunSegmentTests.SegmentId, WarmupGroupNumber = 1 });
        // The SCB client itself passes the Olympic mode check of the scoreboard hub.
        await screens.Invoke<object>("ShowClock", new ShowClockRequest { IsVisible = true });

        var shown = await warmup.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal((1, 1), (shown.WarmupGroupNumber, shown.StartNumber));
        Assert.True((await clock.Task.WaitAsync(TimeSpan.FromSeconds(20))).IsVisible);
    }

    [Fact]
    public async Task In_the_scoreboard_mode_the_connections_list_the_scoreboard_and_not_the_television()
    {
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Scb, PermissionForFeature.TelevisionScreen));
        await using var client = backend.CreateClient();
        var live = await BackendProcess.ConnectedAsync(client.GetLiveHub());
        var names = new List<string>();
        var scoreboard = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        live.On<ConnectionResponse>("ConnectionChanged", changed =>
        {
            lock (names) names.Add(changed.Name);
            if (changed.Name == "Scoreboard") scoreboard.TrySetResult();
        });

        await (await BackendProcess.ConnectedAsync(client.GetSettingsHub())).Invoke<Response>("UpdateAllConnectionStatus", new Request());

        // The scoreboard entry comes last, after the television entry when there is one.
        await scoreboard.Task.WaitAsync(TimeSpan.FromSeconds(20));
        lock (names) Assert.DoesNotContain("TV", names);
    }
}
