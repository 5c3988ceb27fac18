/*
 * Checks the announcer screen against two licences. The shared fixture lacks the Announcer
 * licence, so the announcer's ResendDataToAnnouncer call is refused. The licensed test starts its
 * own backend, seeds and selects the short program, and registers both event handlers before
 * triggering anything. It then asks for a resend, which publishes the running segment to the
 * announcer, and a connection status refresh, which lists the announcer on the other client's live
 * hub.
 */
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Publisher;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The announcer's screen: a client connected as Announcer to the live hub (MelbeVex.RunSegment) is
/// served only with the announcer licence; with the announcer screen licence the connection list
/// names it.
/// </summary>
[Collection("Backend")]
public class AnnouncerTests
{
    private readonly BackendFixture _fixture;

    public AnnouncerTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task The_announcer_is_refused_without_the_announcer_licence()
    {
        // The name given to CreateClient is how the backend identifies this client. The licensed
        // test matches ConnectionChanged events by the same name.
        await using var announcer = _fixture.Backend.CreateClient("Announcer");
        var live = await BackendProcess.ConnectedAsync(announcer.GetLiveHub());

        // ThrowsAsync requires exactly HubException, not a derived type.
        var refused = await Assert.ThrowsAsync<HubException>(() => live.Invoke<object>("ResendDataToAnnouncer"));

        Assert.Contains("Forbidden", refused.Message);
    }

    [Fact]
    public async Task With_the_announcer_licences_the_announcer_receives_the_running_segment_and_is_listed()
    {
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Announcer, PermissionForFeature.AnnouncerScreen));
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        await using var announcer = backend.CreateClient("Announcer");
        var live = await BackendProcess.ConnectedAsync(client.GetLiveHub());
        var announcerLive = await BackendProcess.ConnectedAsync(announcer.GetLiveHub());
        var segment = new TaskCompletionSource<SegmentInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
        var connection = new TaskCompletionSource<ConnectionResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
        announcerLive.On<SegmentInfo>("PublishSegmentChanged", info => segment.TrySetResult(info));
        // Connection changes from any other client are ignored, and TrySetResult keeps the first
        // announcer event.
        live.On<ConnectionResponse>("ConnectionChanged", changed => { if (changed.Name == "Announcer") connection.TrySetResult(changed); });
        // Selecting a segment and its first skater gives the resend a running segment to publish.
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetRunSegmentHub()));

        await announcerLive.Invoke<object>("ResendDataToAnnouncer");
        // Asks for all connection statuses to be republished, which raises ConnectionChanged for
        // the announcer.
        await (await BackendProcess.ConnectedAsync(client.GetSettingsHub())).Invoke<Response>("UpdateAllConnectionStatus", new Request());

        var shown = await segment.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal(("Men", "Short Program"), (shown.CategoryName, shown.SegmentName));
        // The announcer's ConnectionId equals the name it connected with.
        Assert.Equal("Announcer", (await connection.Task.WaitAsync(TimeSpan.FromSeconds(20))).ConnectionId);
    }
}
