using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.TimingScoringFeed;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The timing and scoring feed (part 037) is always served, so the desktop client connects to
/// every hub; its feed methods need the TimingScoringFeed purchase.
/// </summary>
[Collection("Backend")]
public class TimingScoringFeedTests
{
    private readonly BackendFixture _fixture;

    public TimingScoringFeedTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Timing_scoring_feed_hub_is_served_but_refuses_its_feed_without_the_purchase()
    {
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetTimingScoringFeedHub());

        var refused = await Assert.ThrowsAsync<HubException>(() => hub.Invoke<Response>("SendAllCompetitionTopics", new SendAllCompetitionTopicsRequest()));

        Assert.Contains("Feature not purchased.", refused.Message);
    }
}
