/*
 * Checks that the broadcast feed is gated by licences. WelvitorTests uses the shared Backend
 * fixture, which holds no Welvitor licence, so the hub refuses the initial message.
 * WelvitorStartTests start a backend per test, with the server address set at startup or saved
 * through the hub. Without the Welvitor feature, including with only Television, the
 * FramedTcpServer sees no connection. With the feature, a created competition's initial message
 * sends participant and event-info files to it.
 */
using Backend.Tests.Competition;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Events;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Settings;
using ServiceContracts.Welvitor;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The broadcast data feed (MelbeVex.Welvitor) is a licensed feature: without a licence the user
/// interface may not use its hub and the feed client opens no link to the broadcast service.
/// </summary>
[Collection("Backend")]
public class WelvitorTests
{
    /// <summary>
    /// Fixture shared by the "Backend" collection. Its backend must lack the Welvitor licence for
    /// the refusal test to hold.
    /// </summary>
    private readonly BackendFixture _fixture;

    public WelvitorTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Initial_broadcast_message_is_refused_without_the_licence()
    {
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetOlympicBroadcastServiceHub());

        // ThrowsAnyAsync accepts HubException or any type derived from it.
        var refused = await Assert.ThrowsAnyAsync<HubException>(() => hub.Invoke<WelvitorInitialResponse>("StartInitialWelvitorMessage",
            new WelvitorInitialRequest { CurrentSegmentIdentifier = new Identifier { Id = 1 } }));

        Assert.Contains("Forbidden", refused.Message);
    }
}

public class WelvitorStartTests
{
    [Fact]
    public async Task Feed_client_opens_no_link_to_the_configured_server_without_the_licence()
    {
        using var server = new FramedTcpServer();
        // The settings callback writes the address and port before the backend starts, so the feed
        // client knows the server from startup.
        await using var backend = await BackendProcess.StartAsync(settings =>
        {
            settings["WelvitorServerAddress"] = server.Address;
            settings["WelvitorServerPort"] = server.Port.ToString();
        });
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetSettingsHub());
        // One completed hub round trip shows the backend is serving before the fixed wait begins.
        await hub.Invoke<LegacyModeResponse>("GetLegacyMode", new LegacyModeRequest());

        await Task.Delay(3000);

        Assert.Equal(0, server.ConnectionCount);
        // Neither a connection nor any message may reach the server.
        Assert.Empty(server.Messages);
    }

    /// <summary>The Television licence opens the hub, not the Welvitor link.</summary>
    [Fact]
    public async Task Saving_the_server_address_opens_no_link_without_the_welvitor_licence()
    {
        using var server = new FramedTcpServer();
        // Grants only Television, which opens OlympicBroadcastServiceHub but must not open the
        // feed link.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Television));
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetOlympicBroadcastServiceHub());

        await hub.Invoke<WelvitorConnectionResponse>("SaveWelvitorConnectionSettings", new WelvitorConnectionRequest
        {
            Connection = new ClientConnectionInformation { Address = server.Address, Port = server.Port.ToString() },
            ConnectionBackup = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty }
        });
        await Task.Delay(3000);

        Assert.Equal(0, server.ConnectionCount);
    }

    [Fact]
    public async Task With_the_licence_the_initial_broadcast_message_of_a_segment_reaches_the_server()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync(settings =>
        {
            settings["WelvitorServerAddress"] = server.Address;
            settings["WelvitorServerPort"] = server.Port.ToString();
        }, BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Welvitor));
        var client = backend.CreateClient();
        // Returns the created competition and segment; the segment id is sent in the initial
        // message below.
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Broadcast Cup");
        // An accredited athlete (main function AA01) of the competition.
        OdfTests.Accredit(backend, setup.Competition.Id, 9003, "Moe", 0, "AA01");
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        // Polls up to about 10 s for the feed link. The link is not asserted here, because the
        // later WaitForAsync calls fail if nothing arrives.
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        var hub = await BackendProcess.ConnectedAsync(client.GetOlympicBroadcastServiceHub());
        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);

        var initial = await hub.Invoke<WelvitorInitialResponse>("StartInitialWelvitorMessage",
            new WelvitorInitialRequest { CurrentSegmentIdentifier = new Identifier { Id = setup.Segment.Id } });

        Assert.True(initial.IsWelvitorWritten);
        // WaitForAsync yields null after 20 s with no match. The null-conditional call makes that
        // case fail the Contains check instead of throwing NullReferenceException.
        var participants = await server.WaitForAsync(m => m.Contains("tv_participants.csv"), TimeSpan.FromSeconds(20));
        // Compares upper-cased, so the accredited name passes in either case.
        Assert.Contains("MOE", participants?.ToUpperInvariant());
        // The segment's files go under its start date (1 March).
        Assert.NotNull(await server.WaitForAsync(m => m.StartsWith("UPD1\u00bf0301 session") && m.Contains("tv_event_info.csv"), TimeSpan.FromSeconds(20)));
    }
}
