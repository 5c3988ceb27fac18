using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The federation scoreboard (part 017) writes its pages into wwwroot/SCB beside the program and is
/// installed only for the federation user mode, which no licence here grants: the start installs
/// the arena scoreboard (part 031) instead, and the unlicensed scoreboard control is refused.
/// </summary>
[Collection("Backend")]
public class FederationScoreboardTests
{
    private readonly BackendFixture _fixture;

    public FederationScoreboardTests(BackendFixture fixture)
    {
        _fixture = fixture;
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
}
