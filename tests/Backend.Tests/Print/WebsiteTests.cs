using Backend.Tests.Competition;
using ServiceContracts;
using ServiceContracts.MainBackup;
using ServiceContracts.SignalR;
using ServiceContracts.Website;
using Xunit;

namespace Backend.Tests.Print;

/// <summary>
/// The website part (039, templates through 029) through 076's client: pages are written to the
/// website folder of the settings, under the competition's short name.
/// </summary>
[Collection("Backend")]
public class WebsiteTests
{
    private readonly BackendFixture _fixture;

    public WebsiteTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    private static async Task<string> WaitForFileAsync(string path)
    {
        for (var i = 0; i < 300 && !File.Exists(path); i++)
            await Task.Delay(100);
        Assert.True(File.Exists(path), path + " was not written.");
        return await File.ReadAllTextAsync(path);
    }

    private async Task<string> MainModeWithWebsiteFolderAsync()
    {
        var backup = await Hub(c => c.GetBackupConfigurationHub());
        await backup.Invoke<GetBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
        var folder = Directory.CreateTempSubdirectory("melbevex-website-").FullName;
        var website = await Hub(c => c.GetWebsiteHub());
        var saved = await website.Invoke<SaveWebsiteSettingsResponse>("SaveWebsiteSettings", new SaveWebsiteSettingsRequest { WebsiteFolder = folder });
        Assert.True(saved.IsRemoteFolderAccessible, saved.ErrorMessage);
        return folder;
    }

    [Fact]
    public async Task The_segment_result_page_shows_the_segment_and_its_skaters()
    {
        var folder = await MainModeWithWebsiteFolderAsync();
        var setup = await CompetitionTests.CreateCompetitionAsync(_fixture.Client, "Website Cup");
        await PrintTests.DrawAsync(_fixture.Client, setup);
        var website = await Hub(c => c.GetWebsiteHub());

        var response = await website.Invoke<Response>("CreateWebsite", new CreateWebsiteRequest { SegmentId = setup.Segment.Id, WebsiteType = WebsiteType.SegmentResults });

        Assert.False(response.HasErrors, response.ErrorMessage);
        var page = await WaitForFileAsync(Path.Combine(folder, "Web", "SEG001.htm"));
        Assert.Contains("Men - Short Program", page);
        Assert.Contains("BERG", page, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("DAHL", page, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public async Task A_folder_that_does_not_exist_is_reported_but_kept()
    {
        var website = await Hub(c => c.GetWebsiteHub());
        var missing = Path.Combine(Path.GetTempPath(), "melbevex-missing-" + Guid.NewGuid().ToString("N"));

        var saved = await website.Invoke<SaveWebsiteSettingsResponse>("SaveWebsiteSettings", new SaveWebsiteSettingsRequest { WebsiteFolder = missing });
        var read = await website.Invoke<WebsiteSettingsResponse>("GetWebsiteSettings", new Request());

        Assert.False(saved.IsRemoteFolderAccessible);
        Assert.Equal("Folder not exists!", saved.ErrorMessage);
        Assert.Equal(missing, read.WebsiteFolder);
    }
}
