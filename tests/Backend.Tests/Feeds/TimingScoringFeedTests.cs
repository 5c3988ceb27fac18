using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using Backend.Tests.RunSegment;
using ServiceContracts.MainBackup;
using ServiceContracts.RunPerformance;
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

    /// <summary>
    /// The feed starts as 011 installs it, connects, takes over as main when the backend is made
    /// main, and publishes the clock as the feed's Time topic (named after the test's event code)
    /// when the skater, presented, stops in position and so stops the skater's warm-up clock.
    /// </summary>
    [Fact]
    public async Task With_the_purchase_the_feed_takes_over_as_main_and_publishes_the_clock_as_its_time_topic()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await BackendProcess.StartAsync(
                settings => { settings["TsfEventCode"] = "T20"; settings["TsfConfigPath"] = directory; },
                BackendProcess.Grant(UserMode.Olympic, PermissionForFeature.TimingScoringFeed),
                new Dictionary<string, string> { ["NDDS_STANDIN_RECORD"] = record });
            RunSegmentTests.SeedShortProgram(backend);
            await using var client = backend.CreateClient();
            var feed = await BackendProcess.ConnectedAsync(client.GetTimingScoringFeedHub());
            var backup = await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub());
            var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());

            await backup.Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
            var mode = await feed.Invoke<GetPublisherModeResponse>("GetPublisherMode", new Request());
            await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
            // An action that meets a database deadlock with the ranking calculation is given again,
            // as the operator would.
            foreach (var (action, status) in new[] { (RunSegmentActions.PresentSkater, RunSegmentStatus.SkaterIsPresenting), (RunSegmentActions.SkaterStopped, RunSegmentStatus.SkaterInPosition) })
                for (var i = 0; i < 3; i++)
                {
                    await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = action, SelectionType = StartListSelectionTypes.Competitor });
                    if ((await RunSegmentTests.StateWhenAsync(runSegment, state => state.Status == status)).Status == status)
                        break;
                }

            Assert.True(mode.IsMaster);
            var time = await RecordedAsync(record, line => line.StartsWith("STF-T20-FSK-Time\tDradeZa::Feed::ServiceContract::Time\twrite\t{"));
            Assert.Contains("TournamentNodeId=\"\", ParticipantId=\"\", ItemId=0, RunningTime={Time=\"0:00\"}, StoppedTime={Time=\"0:00\"}, TypeId=\"TRAVEL\"}", time);
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    /// <summary>The first line of the stand-in's record that matches, once the feed has written it (10 s at most).</summary>
    private static async Task<string> RecordedAsync(string record, Func<string, bool> match)
    {
        for (var i = 0; i < 50 && !(File.Exists(record) && File.ReadLines(record).Any(match)); i++)
            await Task.Delay(200);
        return File.ReadLines(record).First(match);
    }
}
