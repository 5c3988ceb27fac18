using System.Collections.Concurrent;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.MainBackup;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Settings;

/// <summary>
/// Hot backup (MelbeVex.Infrastructure's MainBackupConnector, MelbeVex.Backend.AutoStart's
/// MainBackupHubFilter) is a licensed feature: on the main site the connector takes the saved
/// backup address and lists the backup link among the connections that LiveHub pushes to the
/// clients. It refuses every address of this machine ("connection to itself"), so the link itself
/// is not made here.
/// </summary>
[Collection("Backend")]
public class MainBackupTests
{
    private readonly BackendFixture _fixture;

    public MainBackupTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>Makes the site main, saves the backup address and returns the backup link as the clients see it.</summary>
    internal static async Task<ConcurrentQueue<ConnectionResponse>> SaveBackupAddressAsync(ServiceFactory client, string port)
    {
        var backupLinks = new ConcurrentQueue<ConnectionResponse>();
        var live = client.GetLiveHub();
        live.On<ConnectionResponse>("ConnectionChanged", connection =>
        {
            if (connection.ConnectionId == "Backup") backupLinks.Enqueue(connection);
        });
        await BackendProcess.ConnectedAsync(live);
        var backup = await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub());

        await backup.Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
        await backup.Invoke<SaveMainBackupSettingsResponse>("SaveMainBackupSetting", new SaveMainBackupSettingsRequest
        {
            ConnectionInformation = new ClientConnectionInformation { Address = "127.0.0.1", Port = port }
        });
        return backupLinks;
    }

    [Fact]
    public async Task Without_the_licence_no_backup_link_is_listed()
    {
        var backupLinks = await SaveBackupAddressAsync(_fixture.Client, "8091");

        await Task.Delay(3000);

        Assert.Empty(backupLinks);
    }
}

public class MainBackupStartTests
{
    [Fact]
    public async Task With_the_licence_the_main_site_lists_the_backup_link_at_the_saved_address()
    {
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.HotBackup));

        var backupLinks = await MainBackupTests.SaveBackupAddressAsync(backend.CreateClient(), "8092");

        for (var i = 0; i < 100 && !backupLinks.Any(l => l.Port == "8092"); i++)
            await Task.Delay(100);
        Assert.Contains(backupLinks, l => l.Ip == "127.0.0.1" && l.Port == "8092" && !l.Connected);
    }
}
