using System.Net;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The timing and scoring feed (part 037) is joined to the start but installed only where the
/// TimingScoringFeed feature is purchased: without a licence its hub is not served.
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
    public async Task Timing_scoring_feed_hub_is_not_served_without_the_purchase()
    {
        // The backend with 037 joined is up and serves its other hubs.
        await BackendProcess.ConnectedAsync(_fixture.Client.GetSettingsHub());

        using var http = new HttpClient();
        var feed = await http.PostAsync(_fixture.Backend.BaseUrl + "/signalr/timingScoringFeedHub/negotiate?negotiateVersion=1", null);
        var settings = await http.PostAsync(_fixture.Backend.BaseUrl + "/signalr/settingsHub/negotiate?negotiateVersion=1", null);

        Assert.Equal(HttpStatusCode.OK, settings.StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, feed.StatusCode);
    }
}
