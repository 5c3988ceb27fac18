using Backend.Tests.Competition;
using Backend.Tests.RunSegment;
using ServiceContracts;
using ServiceContracts.MainBackup;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using ServiceContracts.Website;
using Xunit;

namespace Backend.Tests.Print;

/// <summary>
/// The website part (MelbeVex.Website, templates through MelbeVex.RazorEngine.Services) through
/// ServiceContracts' client: pages are written to the website folder of the settings, under the
/// competition's short name; the run of a segment rebuilds the category results with no website hub
/// call.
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

    /// <summary>
    /// Each judge's mark rebuilds the category results too, each page in a task of its own, so a
    /// page begun before the scores are shown may be written after a later one: waits until the
    /// page has been left alone for three seconds (or 30 s have passed).
    /// </summary>
    private static async Task CategoryResultsSettledAsync(string folder)
    {
        for (var i = 0; i < 150; i++, await Task.Delay(200))
        {
            var written = Directory.GetFiles(folder, "CAT*RS.htm", SearchOption.AllDirectories).Select(File.GetLastWriteTimeUtc).DefaultIfEmpty().Max();
            if (written != default && DateTime.UtcNow - written > TimeSpan.FromSeconds(3))
                return;
        }
    }

    /// <summary>The client's Show scores button sends End.</summary>
    [Fact]
    public async Task The_category_result_page_shows_a_skaters_score_once_the_scores_are_shown()
    {
        var folder = Directory.CreateTempSubdirectory("melbevex-website-").FullName;
        await using var backend = await BackendProcess.StartAsync(settings => settings["WebsiteFolderLocation"] = folder);
        RunSegmentTests.SeedShortProgram(backend);
        // The second skater has withdrawn: the segment is finished once the first skater's scores
        // are shown, and the category results list their entries only then.
        BackendProcess.MariaDb($"USE `{backend.DatabaseName}`; UPDATE CompetitorResult SET Status = 1 WHERE Id = {RunSegmentTests.FirstResultId + 1}");
        await using var client = backend.CreateClient();
        await (await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub())).Invoke<GetBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        await RunSegmentTests.MarkFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub()), await BackendProcess.ConnectedAsync(client.GetJudgesInputHub()), "2", "2", "2");
        await CategoryResultsSettledAsync(folder);

        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.End, SelectionType = StartListSelectionTypes.Competitor });

        Assert.Contains("45.12", await RunSegmentTests.WebPageWhenAsync(folder, "45.12", "CAT*RS.htm"));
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
