using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Osis;
using ServiceContracts.SignalR;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The link to the outside scoring server (part 026, OsisTcpClient) is a licensed feature: saving
/// its address through OsisHub reconnects the link only where the Osis licence let it start.
/// </summary>
public class OsisTests
{
    internal static async Task SaveAddressAsync(ServiceFactory client, FramedTcpServer server)
    {
        var hub = await BackendProcess.ConnectedAsync(client.GetOsisHub());
        await hub.Invoke<OsisConnectionSettingsResponse>("SaveOsisConnectionSettings", new SaveOsisConnectionSettingsRequest
        {
            Main = new ClientConnectionInformation { Address = server.Address, Port = server.Port.ToString() },
            Backup = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty }
        });
    }

    [Fact]
    public async Task Saving_the_osis_address_opens_no_link_without_the_licence()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync();

        await SaveAddressAsync(backend.CreateClient(), server);
        await Task.Delay(3000);

        Assert.Equal(0, server.ConnectionCount);
    }

    [Fact]
    public async Task With_the_licence_saving_the_osis_address_opens_the_link_to_it()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Osis));

        await SaveAddressAsync(backend.CreateClient(), server);

        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);
        Assert.Equal(1, server.ConnectionCount);
    }
}
