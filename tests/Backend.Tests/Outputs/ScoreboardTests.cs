/*
 * Exercises the scoreboard output end to end against real backend processes through SignalR hub
 * proxies. Most tests start their own licensed backend with LicensedOutput. That backend seeds the
 * short program, initialises itself from a UI client and connects a second client under the SCB id
 * to the screens hub. Each test then drives a control hub from the UI client and waits on a
 * TaskCompletionSource for the message the screens or live hub pushes back. Handlers are always
 * registered before the triggering call so a fast broadcast is not lost, and every wait is capped
 * at 20 seconds.
 */
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The arena scoreboard (MelbeVex.ScoreBoard). Its control hub is behind the scoreboard licence
/// (the refusal is FederationScoreboardTests'), its screens go to clients connected as SCB in the
/// Olympic user mode; in the scoreboard user mode the connection list names the scoreboard instead
/// of the television; its settings hub keeps the name lengths of a competition. A presented athlete
/// carries the skater's accreditation, and an intermediate result and the clock reach the live
/// clients too.
/// </summary>
[Collection("Backend")]
public class ScoreboardTests
{
    /// <summary>
    /// The backend shared by the "Backend" collection; only the settings test uses it through Hub,
    /// the others start their own backend with a licence grant.
    /// </summary>
    private readonly BackendFixture _fixture;

    public ScoreboardTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// Builds a hub proxy from the shared client with the given selector and returns it once
    /// connected, e.g. Hub(c =&gt; c.GetScoreBoardSettingsHub()).
    /// </summary>
    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    /// <summary>The scoreboard licence in the Olympic mode, with a client connected as SCB.</summary>
    private static Task<LicensedOutput> StartLicensedAsync() =>
        LicensedOutput.StartAsync(BackendProcess.Grant(UserMode.Olympic, PermissionForFeature.Scoreboard), "SCB", "ScoreBoardHub");

    /// <summary>
    /// The control hub is taken from the UI client, not from the SCB output client, so commands
    /// come from the UI side while the screens arrive at the SCB connection.
    /// </summary>
    private static Task<IHubProxy> Control(LicensedOutput licensed) => BackendProcess.ConnectedAsync(licensed.Client.GetScoreBoardControlHub());

    [Fact]
    public async Task Scoreboard_name_lengths_are_stored_with_the_competition_settings()
    {
        // A fresh competition is saved first, because the length settings are keyed by its id.
        var competitions = await Hub(c => c.GetCompetitionOnlyHub());
        var saved = await competitions.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Lengths Cup", ShortName = "LC", Place = "Bern", StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 2) } });
        var settings = await Hub(c => c.GetScoreBoardSettingsHub());
        var request = new LoadScbSettingsRequest { CompetitionId = saved.Detail.Id };

        // Read before any save: the short length comes back null, so no value is filled in for a
        // new competition.
        var unsaved = await settings.Invoke<LoadScbSettingsResponse>("GetScoreboardLengthSettings", request);
        // The lengths travel as strings, so the later comparison is on "8", "14" and "22" rather
        // than numbers.
        await settings.Invoke<Response>("SaveScoreboardLengthSettings", new SaveScbSettingsRequest { CompetitionId = saved.Detail.Id, ScoreboardShortNameLength = "8", ScoreboardMediumNameLength = "14", ScoreboardLongNameLength = "22" });
        var stored = await settings.Invoke<LoadScbSettingsResponse>("GetScoreboardLengthSettings", request);

        Assert.Null(unsaved.ScoreboardShortNameLength);
        Assert.Equal(saved.Detail.Id, stored.CompetitionId);
        // Comparing tuples checks all three lengths in one assertion and reports them together on
        // failure.
        Assert.Equal(("8", "14", "22"), (stored.ScoreboardShortNameLength, stored.ScoreboardMediumNameLength, stored.ScoreboardLongNameLength));
    }

    [Fact]
    public async Task With_the_scoreboard_licence_in_the_olympic_mode_a_client_connected_as_SCB_receives_the_screens()
    {
        // await using disposes the output client, the UI client and the backend when the test
        // ends, even when an assertion fails.
        await using var licensed = await StartLicensedAsync();
        // RunContinuationsAsynchronously keeps the test's continuation off the thread that
        // delivers the hub message. TrySetResult in the handlers lets a second message of the same
        // name be ignored instead of throwing.
        var warmup = new TaskCompletionSource<ShowWarmupGroupRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        var clock = new TaskCompletionSource<ShowClockRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        licensed.Screens.On<ShowWarmupGroupRequest>("ShowWarmupGroup", screen => warmup.TrySetResult(screen));
        licensed.Screens.On<ShowClockRequest>("ShowClock", screen => clock.TrySetResult(screen));

        // Asks for warmup group 1 of the seeded segment; the assertion below expects start number
        // 1 of that group on the screen.
        await (await Control(licensed)).Invoke<Response>("PresentAllAthletesOfWarmupGroup", new PresentWarmupGroupRequest { SegmentId = RunSegmentTests.SegmentId, WarmupGroupNumber = 1 });
        // The SCB client itself passes the Olympic mode check of the scoreboard hub.
        await licensed.Screens.Invoke<object>("ShowClock", new ShowClockRequest { IsVisible = true });

        // The warmup screen is awaited before the clock, but both handlers were registered up
        // front, so the order the messages arrive in does not matter.
        var shown = await warmup.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal((1, 1), (shown.WarmupGroupNumber, shown.StartNumber));
        Assert.True((await clock.Task.WaitAsync(TimeSpan.FromSeconds(20))).IsVisible);
    }

    [Fact]
    public async Task A_presented_athlete_carries_the_skaters_accreditation_to_the_scoreboard()
    {
        await using var licensed = await StartLicensedAsync();
        // Adds an accreditation row directly in this backend's database, giving person 900401
        // accreditation A900401 for competition setting 900101. The assertion below expects that
        // accreditation on the athlete presented for RunSegmentTests.FirstResultId.
        BackendProcess.MariaDb($"USE `{licensed.Backend.DatabaseName}`; INSERT INTO AccreditationPerson (CompetitionSetting_Id, AccreditationId, AccreditationStatus, Person_Id) VALUES (900101, 'A900401', 0, 900401)");
        var athlete = new TaskCompletionSource<ShowIndividualAthletesRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Registered before the present call so the broadcast cannot arrive unobserved.
        licensed.Screens.On<ShowIndividualAthletesRequest>("ShowIndividualAthlete", shown => athlete.TrySetResult(shown));

        await (await Control(licensed)).Invoke<Response>("PresentIndividualAthlete", new PresentIndividualAthleteRequest { SegmentId = RunSegmentTests.SegmentId, CompetitorIdentifier = RunSegmentTests.FirstResultId, StartNumber = 1 });

        // The accreditation id itself, not the person id, arrives as PersonIdentifier.
        Assert.Equal("A900401", (await athlete.Task.WaitAsync(TimeSpan.FromSeconds(20))).PersonIdentifier);
    }

    [Fact]
    public async Task A_presented_athlete_without_an_accreditation_reaches_the_scoreboard_with_no_identifier()
    {
        // Same flow as the previous test without the inserted accreditation row; each test starts
        // its own backend, so that row does not carry over.
        await using var licensed = await StartLicensedAsync();
        var athlete = new TaskCompletionSource<ShowIndividualAthletesRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        licensed.Screens.On<ShowIndividualAthletesRequest>("ShowIndividualAthlete", shown => athlete.TrySetResult(shown));

        await (await Control(licensed)).Invoke<Response>("PresentIndividualAthlete", new PresentIndividualAthleteRequest { SegmentId = RunSegmentTests.SegmentId, CompetitorIdentifier = RunSegmentTests.FirstResultId, StartNumber = 1 });

        // A missing accreditation is sent as an empty string rather than null.
        Assert.Equal("", (await athlete.Task.WaitAsync(TimeSpan.FromSeconds(20))).PersonIdentifier);
    }

    [Fact]
    public async Task An_intermediate_result_reaches_the_scoreboard_and_the_live_clients()
    {
        await using var licensed = await StartLicensedAsync();

        // PresentIntermediateResultAsync returns only after the live hub got its
        // IntermediateResult message, so reaching the assertion already covers the live clients.
        var shown = await licensed.PresentIntermediateResultAsync(await Control(licensed));

        Assert.Equal(Screen.IntermediateResults, shown.Screen);
    }

    [Fact]
    public async Task The_clock_shown_on_the_scoreboard_reaches_the_live_clients()
    {
        await using var licensed = await StartLicensedAsync();
        // Listens on the UI client's live hub, not on the SCB screens connection, for the clock
        // change.
        var clock = new TaskCompletionSource<ClockDetails>(TaskCreationOptions.RunContinuationsAsynchronously);
        (await BackendProcess.ConnectedAsync(licensed.Client.GetLiveHub())).On<ClockDetails>("PublishClockChanges", details => clock.TrySetResult(details));

        // The clock is shown through the control hub here, whereas in the screens test the SCB
        // client invokes ShowClock itself.
        await (await Control(licensed)).Invoke<Response>("ShowClock", new ShowClockRequest { IsVisible = true });

        // The live message carries the request's IsVisible as ShowClock.
        Assert.True((await clock.Task.WaitAsync(TimeSpan.FromSeconds(20))).ShowClock);
    }

    [Fact]
    public async Task In_the_scoreboard_mode_the_connections_list_the_scoreboard_and_not_the_television()
    {
        // A backend in the Scb user mode with only the television screen feature; no output client
        // is connected, and the connection list is requested directly.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Scb, PermissionForFeature.TelevisionScreen));
        await using var client = backend.CreateClient();
        var live = await BackendProcess.ConnectedAsync(client.GetLiveHub());
        // Every ConnectionChanged name is collected, so the absence of "TV" can be checked once
        // the scoreboard entry has arrived.
        var names = new List<string>();
        var scoreboard = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        live.On<ConnectionResponse>("ConnectionChanged", changed =>
        {
            // The lock guards the list because the handler runs on the hub's delivery thread while
            // the test reads the list.
            lock (names) names.Add(changed.Name);
            if (changed.Name == "Scoreboard") scoreboard.TrySetResult();
        });

        // Asks the settings hub to announce the status of every connection, which produces the
        // ConnectionChanged messages collected above.
        await (await BackendProcess.ConnectedAsync(client.GetSettingsHub())).Invoke<Response>("UpdateAllConnectionStatus", new Request());

        // The scoreboard entry comes last, after the television entry when there is one.
        await scoreboard.Task.WaitAsync(TimeSpan.FromSeconds(20));
        // Read under the same lock as the handler, so a name being added at that moment is not
        // half-seen.
        lock (names) Assert.DoesNotContain("TV", names);
    }
}

/// <summary>
/// A backend started with the test's licence grant and the seeded short program, initialised by a
/// UI client, and a second client connected to an output's hub under the output's client id (SCB, TVG).
/// </summary>
internal sealed record LicensedOutput(BackendProcess Backend, ServiceFactory Client, ServiceFactory Output, IHubProxy Screens) : IAsyncDisposable
{
    /// <summary>
    /// grant is the licence grant for the backend, clientId the id the output client connects
    /// under, and hubName the output's screens hub. The steps run in order: start, seed, create the
    /// UI and output clients, connect the screens, then InitBackend from the UI client. The caller
    /// owns the result and must dispose it.
    /// </summary>
    public static async Task<LicensedOutput> StartAsync(string[] grant, string clientId, string hubName)
    {
        var backend = await BackendProcess.StartAsync(grant: grant);
        // Seeded before any client exists, so the first client calls already see the segment that
        // RunSegmentTests.SegmentId names.
        RunSegmentTests.SeedShortProgram(backend);
        var client = backend.CreateClient();
        var output = backend.CreateClient(clientId);
        // GetOrCreate takes the hub by name, which lets the same record serve "ScoreBoardHub" and
        // "TelevisionHub".
        var screens = await BackendProcess.ConnectedAsync(output.GetOrCreate(hubName));
        // InitBackend runs after the screens hub is connected, so the output connection already
        // exists when the backend is initialised.
        await (await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub())).Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        return new LicensedOutput(backend, client, output, screens);
    }

    /// <summary>
    /// Sends the intermediate results through the output's control hub as the run segment view's
    /// button does; the screen the output's client got, once the live clients were told too.
    /// </summary>
    public async Task<ShowAutomaticScreenRequest> PresentIntermediateResultAsync(IHubProxy control)
    {
        // Two signals are needed: the screen for the output client, and a bare completion for the
        // live hub message, which has no payload.
        var shown = new TaskCompletionSource<ShowAutomaticScreenRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        var live = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Screens.On<ShowAutomaticScreenRequest>("ShowAutomaticScreen", screen => shown.TrySetResult(screen));
        (await BackendProcess.ConnectedAsync(Client.GetLiveHub())).On("IntermediateResult", () => live.TrySetResult());

        // Asks for the intermediate results screen of the seeded segment; both handlers are
        // already in place before this call.
        await control.Invoke<Response>("PresentResult", new PresentResultRequest { Screen = Screen.IntermediateResults, SegmentId = RunSegmentTests.SegmentId });

        // The live signal is awaited first, so a missing live message fails the wait with a
        // timeout even when the screen did arrive.
        await live.Task.WaitAsync(TimeSpan.FromSeconds(20));
        return await shown.Task.WaitAsync(TimeSpan.FromSeconds(20));
    }

    /// <summary>
    /// Disposes in the reverse order of creation, so both clients close before the backend they
    /// talk to.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await Output.DisposeAsync();
        await Client.DisposeAsync();
        await Backend.DisposeAsync();
    }
}
