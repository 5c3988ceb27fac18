using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Settings;
using ServiceContracts.Welvitor;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The broadcast data feed (part 024) is a licensed feature: without a licence the user interface
/// may not use its hub and the feed client opens no link to the broadcast service.
/// </summary>
[Collection("Backend")]
public class WelvitorTests
{
    private readonly BackendFixture _fixture;

    public WelvitorTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Initial_broadcast_message_is_refused_without_the_licence()
    {
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetOlympicBroadcastServiceHub());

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
        await using var backend = await BackendProcess.StartAsync(settings =>
        {
            settings["WelvitorServerAddress"] = server.Address;
            settings["WelvitorServerPort"] = server.Port.ToString();
        });
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetSettingsHub());
        await hub.Invoke<LegacyModeResponse>("GetLegacyMode", new LegacyModeRequest());

        await Task.Delay(3000);

        Assert.Equal(0, server.ConnectionCount);
        Assert.Empty(server.Messages);
    }
}
