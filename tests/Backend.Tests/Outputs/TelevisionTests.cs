/*
 * Tests television graphics against separate backend processes. The refusal test uses the shared
 * fixture backend, whose grant lacks television; the others start a backend with the NotAllowed
 * user mode plus television features. The long test builds the chain by hand: a TVG client
 * connects to the television hub and its own live hub, and a UI client initialises the backend and
 * selects the segment and first skater. The UI client then drives television control, segment
 * state and connection status, and each broadcast is caught by a TaskCompletionSource bounded at
 * 20 seconds.
 */
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// Television graphics (MelbeVex.Television) are a licensed feature: without a licence the control
/// hub refuses the user interface; with it the screens go to clients connected as TVG, and an
/// intermediate result reaches the live clients too. The television hub broadcasts only with the
/// hot backup feature too, in the main mode.
/// </summary>
[Collection("Backend")]
public class TelevisionTests
{
    /// <summary>
    /// The shared collection backend, used only by the refusal test.
    /// </summary>
    private readonly BackendFixture _fixture;

    public TelevisionTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Television_control_is_refused_without_the_television_licence()
    {
        // The shared client's control hub, on a backend without any television grant.
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetTelevisionControlHub());

        // Any exception type is accepted; the test only requires that the refusal message names
        // "Forbidden".
        var refused = await Assert.ThrowsAnyAsync<Exception>(() => hub.Invoke<ServiceContracts.Response>("Clear", new ClearRequest { Clear = ClearType.All }));

        Assert.Contains("Forbidden", refused.Message);
    }

    [Fact]
    public async Task With_the_television_licence_a_client_connected_as_TVG_receives_the_screens()
    {
        // The grant includes TelevisionScreen, which the intermediate result test below leaves
        // out; both tests include HotBackup.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Television, PermissionForFeature.TelevisionScreen, PermissionForFeature.HotBackup));
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        // The "TVG" client id marks this client as the television output; the UI client above has
        // no id.
        await using var television = backend.CreateClient("TVG");
        var screens = await BackendProcess.ConnectedAsync(television.GetOrCreate("TelevisionHub"));
        // A second connection of the TVG client, to the live hub, used below to send a keep-alive
        // status as the television.
        var tvLive = await BackendProcess.ConnectedAsync(television.GetLiveHub());
        var warmup = new TaskCompletionSource<ShowWarmupGroupRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        var presented = new TaskCompletionSource<ShowPresentSkaterRequest>(TaskCreationOptions.RunContinuationsAsynchronously);
        var connection = new TaskCompletionSource<ConnectionResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
        screens.On<ShowWarmupGroupRequest>("ShowWarmupGroup", screen => warmup.TrySetResult(screen));
        screens.On<ShowPresentSkaterRequest>("ShowPresentSkaterScreen", screen => presented.TrySetResult(screen));
        var live = await BackendProcess.ConnectedAsync(client.GetLiveHub());
        var keepAlive = new TaskCompletionSource<KeepAliveStatus>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Only the "TV" entry completes the connection signal; entries for other connections are
        // ignored.
        live.On<ConnectionResponse>("ConnectionChanged", changed => { if (changed.Name == "TV") connection.TrySetResult(changed); });
        live.On<KeepAliveStatus>("GetKeepAliveStatus", status => keepAlive.TrySetResult(status));
        await (await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub())).Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        // The segment and first skater must be selected before the PresentSkater action below,
        // which presents that skater.
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);

        // Group 2 is asked for, and the screen must echo 2.
        await (await BackendProcess.ConnectedAsync(client.GetTelevisionControlHub())).Invoke<Response>("PresentAllAthletesOfWarmupGroup", new PresentWarmupGroupRequest { SegmentId = RunSegmentTests.SegmentId, WarmupGroupNumber = 2 });
        // Moves the segment to presenting the selected competitor, which must produce
        // ShowPresentSkaterScreen with start number "1" on the TVG hub.
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.PresentSkater, SelectionType = StartListSelectionTypes.Competitor });
        // Triggers ConnectionChanged for every connection, among them the television entry named
        // "TV".
        await (await BackendProcess.ConnectedAsync(client.GetSettingsHub())).Invoke<Response>("UpdateAllConnectionStatus", new Request());
        // The TVG client itself passes the television check of the live hub.
        await tvLive.Invoke<object>("GetKeepAliveStatus", new KeepAliveStatus { ConnectionId = "Television", IsAlive = true });

        Assert.Equal(2, (await warmup.Task.WaitAsync(TimeSpan.FromSeconds(20))).WarmupGroupNumber);
        // Start numbers arrive as strings on this screen.
        Assert.Equal("1", (await presented.Task.WaitAsync(TimeSpan.FromSeconds(20))).StartNumber);
        // The entry named "TV" also carries "TV" as its connection id.
        Assert.Equal("TV", (await connection.Task.WaitAsync(TimeSpan.FromSeconds(20))).ConnectionId);
        // The UI client's live hub receives the keep-alive status the TVG client sent, with its
        // connection id unchanged.
        Assert.Equal("Television", (await keepAlive.Task.WaitAsync(TimeSpan.FromSeconds(20))).ConnectionId);
    }

    [Fact]
    public async Task With_the_television_licence_an_intermediate_result_reaches_the_television_and_the_live_clients()
    {
        // Unlike the test above, the grant has no TelevisionScreen feature, and the intermediate
        // result must still reach the television and the live clients.
        await using var licensed = await LicensedOutput.StartAsync(BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Television, PermissionForFeature.HotBackup), "TVG", "TelevisionHub");

        // The control hub comes from the record's UI client; the screen is read from its TVG
        // connection.
        var shown = await licensed.PresentIntermediateResultAsync(await BackendProcess.ConnectedAsync(licensed.Client.GetTelevisionControlHub()));

        Assert.Equal(Screen.IntermediateResults, shown.Screen);
    }
}
