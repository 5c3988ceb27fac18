using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.RunPerformance;
using ServiceContracts.ScoreBoard;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The federation scoreboard (MelbeVex.FederationScoreBoard) writes its pages into wwwroot/SCB
/// beside the program and is installed only for the federation user mode, which no licence here
/// grants: the start installs the arena scoreboard (MelbeVex.ScoreBoard) instead, and the
/// unlicensed scoreboard control is refused. With the mode and the scoreboard licence the control
/// hub and the run of the segment write its pages, the victory ceremony title among them.
/// </summary>
[Collection("Backend")]
public class FederationScoreboardTests
{
    private static readonly string Page = Path.Combine(BackendProcess.AppDirectory, "wwwroot", "SCB", "scb.htm");

    private readonly BackendFixture _fixture;

    public FederationScoreboardTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>The page once it shows the text (or after 20 s).</summary>
    private static async Task<string> PageWithAsync(string text)
    {
        var content = "";
        for (var i = 0; i < 100 && !content.Contains(text, StringComparison.OrdinalIgnoreCase); i++, await Task.Delay(200))
            content = File.Exists(Page) ? File.ReadAllText(Page) : "";
        return content;
    }

    /// <summary>The backend in the federation mode with the scoreboard licence and the seeded short program.</summary>
    private static async Task<BackendProcess> StartLicensedAsync()
    {
        var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Federation, PermissionForFeature.Scoreboard));
        RunSegmentTests.SeedShortProgram(backend);
        return backend;
    }

    [Fact]
    public async Task Without_the_licence_a_clear_request_is_refused_and_no_federation_page_is_written()
    {
        var pages = Path.Combine(BackendProcess.AppDirectory, "wwwroot", "SCB");
        var control = await BackendProcess.ConnectedAsync(_fixture.Client.GetScoreBoardControlHub());

        var refused = await Assert.ThrowsAnyAsync<HubException>(() => control.Invoke<Response>("Clear", new ClearRequest { Clear = ClearType.All }));
        await Task.Delay(2000);

        Assert.Contains("Forbidden", refused.Message);
        Assert.False(Directory.Exists(pages) && Directory.EnumerateFiles(pages).Any(), "The federation scoreboard wrote pages.");
    }

    [Fact]
    public async Task In_the_federation_mode_with_the_scoreboard_licence_the_warm_up_group_and_the_presented_skater_are_written_as_pages()
    {
        await using var backend = await StartLicensedAsync();
        await using var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);

        try
        {
            await (await BackendProcess.ConnectedAsync(client.GetScoreBoardControlHub())).Invoke<Response>("PresentAllAthletesOfWarmupGroup", new PresentWarmupGroupRequest { SegmentId = RunSegmentTests.SegmentId, WarmupGroupNumber = 1 });
            var warmup = await PageWithAsync("Dahl");
            await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.PresentSkater, SelectionType = StartListSelectionTypes.Competitor });
            var presented = await PageWithAsync("MEN - SHORT PROGRAM");

            Assert.Contains("Berg", warmup, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("Dahl", warmup, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("MEN - SHORT PROGRAM", presented);
            Assert.Contains("Berg", presented, StringComparison.OrdinalIgnoreCase);
        }
        finally
        {
            // The refusal test above finds no page in the folder it shares with this test.
            Directory.Delete(Path.GetDirectoryName(Page)!, true);
        }
    }

    /// <summary>The client's victory title button sends the Title place.</summary>
    [Fact]
    public async Task In_the_federation_mode_with_the_scoreboard_licence_the_victory_ceremony_title_is_written_as_a_page()
    {
        await using var backend = await StartLicensedAsync();
        await using var client = backend.CreateClient();

        try
        {
            await (await BackendProcess.ConnectedAsync(client.GetScoreBoardControlHub())).Invoke<Response>("ShowVictoryCeremony", new PresentVictoryCeremonyRequest { PlaceToShow = Place.Title, SegmentId = RunSegmentTests.SegmentId });
            var title = await PageWithAsync("Victory Ceremony");

            Assert.Contains("Victory Ceremony", title);
            Assert.Contains("<h2>MEN</h2>", title);
        }
        finally
        {
            Directory.Delete(Path.GetDirectoryName(Page)!, true);
        }
    }
}
