using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.MainBackup;
using ServiceContracts.TimingScoringFeed;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The timing and scoring feed (part 037) is always served, so the desktop client connects to
/// every hub; its feed methods need the TimingScoringFeed purchase. With the purchase (the test's
/// own grant) the feed starts on the DDS bus, whose native libraries are the stand-in of
/// stubs/nddsc: it records each sample written in the file that NDDS_STANDIN_RECORD names.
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

    [Fact]
    public async Task With_the_purchase_the_feed_starts_connects_takes_over_as_main_and_publishes_the_clock()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await BackendProcess.StartAsync(
                settings => { settings["TsfEventCode"] = "T20"; settings["TsfConfigPath"] = directory; },
                BackendProcess.Grant(UserMode.Olympic, PermissionForFeature.TimingScoringFeed),
                new Dictionary<string, string> { ["NDDS_STANDIN_RECORD"] = record });
            await using var client = backend.CreateClient();
            var feed = await BackendProcess.ConnectedAsync(client.GetTimingScoringFeedHub());
            var backup = await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub());
            var live = await BackendProcess.ConnectedAsync(client.GetLiveHub());

            await backup.Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
            var mode = await feed.Invoke<GetPublisherModeResponse>("GetPublisherMode", new Request());
            await live.Invoke<object>("ResendDataToClock");

            Assert.True(mode.IsMaster, backend.Output);
            var time = File.ReadLines(record).Single(line => line.StartsWith("STF-T20-FSK-Time\t"));
            Assert.Contains("\twrite\t{", time);
            Assert.Contains("TournamentNodeId=\"\", ParticipantId=\"\"", time);
            Assert.Contains("RunningTime={Time=\"00:00", time);
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }
}
