using System.Text.RegularExpressions;
using Backend.Tests.Competition;
using Backend.Tests.Print;
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.MainBackup;
using ServiceContracts.RunPerformance;
using ServiceContracts.TimingScoringFeed;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The timing and scoring feed (MelbeVex.TimingScoringFeed) is always served, so the desktop client
/// connects to every hub; its feed methods need the TimingScoringFeed purchase. With the purchase
/// (the test's own grant) the feed starts on the DDS bus, whose native libraries are the stand-in
/// of stubs/nddsc: it records each sample written in the file that NDDS_STANDIN_RECORD names.
/// </summary>
[Collection("Backend")]
public class TimingScoringFeedTests
{
    private readonly BackendFixture _fixture;

    public TimingScoringFeedTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>A backend with the feed's purchase (and any further features) in the Olympic mode, its event code T20, its samples recorded in record.</summary>
    private static Task<BackendProcess> StartFeedAsync(string directory, string record, params PermissionForFeature[] features) =>
        BackendProcess.StartAsync(
            settings => { settings["TsfEventCode"] = "T20"; settings["TsfConfigPath"] = directory; },
            BackendProcess.Grant(UserMode.Olympic, [PermissionForFeature.TimingScoringFeed, .. features]),
            new Dictionary<string, string> { ["NDDS_STANDIN_RECORD"] = record });

    [Fact]
    public async Task Timing_scoring_feed_hub_is_served_but_refuses_its_feed_without_the_purchase()
    {
        var hub = await BackendProcess.ConnectedAsync(_fixture.Client.GetTimingScoringFeedHub());

        var refused = await Assert.ThrowsAsync<HubException>(() => hub.Invoke<Response>("SendAllCompetitionTopics", new SendAllCompetitionTopicsRequest()));

        Assert.Contains("Feature not purchased.", refused.Message);
    }

    /// <summary>
    /// The feed starts as MelbeVex.Backend.AutoStart installs it, connects, takes over as main when
    /// the backend is made main, and publishes the clock as the feed's Time topic (named after the
    /// test's event code) when the skater, presented, stops in position and so stops the skater's
    /// warm-up clock.
    /// </summary>
    [Fact]
    public async Task With_the_purchase_the_feed_takes_over_as_main_and_publishes_the_clock_as_its_time_topic()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await StartFeedAsync(directory, record);
            RunSegmentTests.SeedShortProgram(backend);
            await using var client = backend.CreateClient();
            var feed = await BackendProcess.ConnectedAsync(client.GetTimingScoringFeedHub());
            var backup = await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub());
            var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());

            await backup.Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
            var mode = await feed.Invoke<GetPublisherModeResponse>("GetPublisherMode", new Request());
            await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
            foreach (var (action, status) in new[] { (RunSegmentActions.PresentSkater, RunSegmentStatus.SkaterIsPresenting), (RunSegmentActions.SkaterStopped, RunSegmentStatus.SkaterInPosition) })
            {
                await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = action, SelectionType = StartListSelectionTypes.Competitor });
                await RunSegmentTests.StateWhenAsync(runSegment, state => state.Status == status);
            }

            Assert.True(mode.IsMaster);
            var time = await RecordedAsync(record, line => line.StartsWith("STF-T20-FSK-Time\tDradeZa::Feed::ServiceContract::Time\twrite\t{") && line.Contains("StoppedTime=") && line.Contains("TypeId=\"TRAVEL\""));
            // The clock belongs to the running segment's unit node.
            Assert.Matches("TournamentNodeId=\"[^\"]+;UNIT;[^\"]+\", ParticipantId=\"\", ItemId=0, RunningTime=\\{Time=\"0:00\"\\}, StoppedTime=\\{Time=\"0:00\"\\}, TypeId=\"TRAVEL\"\\}", time);
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    /// <summary>The scoreboard's Clear button (All) is announced as the Clear screen, which the feed names CLEAR.</summary>
    [Fact]
    public async Task With_the_scoreboard_licence_a_cleared_scoreboard_is_published_as_the_clear_screen()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await StartFeedAsync(directory, record, PermissionForFeature.Scoreboard);
            RunSegmentTests.SeedShortProgram(backend);
            await using var client = backend.CreateClient();
            await (await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub())).Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
            await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetRunSegmentHub()));

            await (await BackendProcess.ConnectedAsync(client.GetScoreBoardControlHub())).Invoke<Response>("Clear", new ServiceContracts.ScoreBoard.ClearRequest { Clear = ServiceContracts.ScoreBoard.ClearType.All });

            Assert.Contains("Value=\"CLEAR\"", await RecordedAsync(record, line => line.StartsWith("STF-T20-FSK-Progress") && line.Contains("Code=\"CMD\"")));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    /// <summary>
    /// A skater withdrawn in the run segment while the first skater is on the ice is published as
    /// the segment's progress: the withdrawn skater (by the accreditation) with the on-ice status.
    /// </summary>
    [Fact]
    public async Task Withdrawing_a_skater_in_the_run_segment_publishes_the_segment_progress()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await StartFeedAsync(directory, record);
            RunSegmentTests.SeedShortProgram(backend);
            await using var client = backend.CreateClient();
            await (await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub())).Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });
            await (await BackendProcess.ConnectedAsync(client.GetAccreditationHub())).Invoke<Response>("SaveAccreditations", new SaveAccreditationsRequest
            {
                CompetitorId = 900402,
                Type = CompetitorType.Person,
                Accreditations = new List<AccreditationDto> { new() { AccreditationId = "T20-Dahl", SettingsId = 900101, AccreditationStatus = AccreditationStatusDto.Active } }
            });
            var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
            await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
            await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.PresentSkater, SelectionType = StartListSelectionTypes.Competitor });
            await RecordedAsync(record, line => line.StartsWith("STF-T20-FSK-Progress") && line.Contains("Status=\"ON_ICE\""));

            await runSegment.Invoke<Response>("SetIrmRunSegment", new SetDsqFlagRequest { CompetitorResultId = RunSegmentTests.FirstResultId + 1, OrderId = 3, Status = CompetitorStatus.WithDrawn });

            var progress = await RecordedAsync(record, line => line.StartsWith("STF-T20-FSK-Progress") && line.Contains("T20-Dahl"));
            Assert.Matches("ParticipantId=\"T20-Dahl\", TeamId=\"\", Type=CURRENT, ToBeats=\\[[^\\]]*\\], Status=\"ON_ICE\"", progress);
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    [Fact]
    public async Task With_the_purchase_a_competition_and_its_start_list_are_published_with_their_names_and_start_order()
    {
        var directory = Directory.CreateTempSubdirectory("melbevex-feed-").FullName;
        var record = Path.Combine(directory, "samples.txt");
        try
        {
            await using var backend = await StartFeedAsync(directory, record);
            await using var client = backend.CreateClient();
            var setup = await CompetitionTests.CreateCompetitionAsync(client, "Feed Cup");
            await PrintTests.DrawAsync(client, setup);
            // The feed names its venue by the rink and its participants by their accreditation ids.
            var competitionOnly = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
            setup.Competition.RinkName = "Jordal Amfi";
            await competitionOnly.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = setup.Competition });
            var setting = (await competitionOnly.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request())).Settings.Single();
            var accreditations = await BackendProcess.ConnectedAsync(client.GetAccreditationHub());
            foreach (var person in new[] { setup.First, setup.Second })
            {
                await accreditations.Invoke<Response>("SaveAccreditations", new SaveAccreditationsRequest
                {
                    CompetitorId = person.Id,
                    Type = CompetitorType.Person,
                    Accreditations = new List<AccreditationDto> { new() { AccreditationId = "T20-" + person.LastName, SettingsId = setting.SettingsId.Id, AccreditationStatus = AccreditationStatusDto.Active } }
                });
            }
            var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
            var startList = await competitionHub.Invoke<GetStartListResponse>("GetStartList", new GetStartListRequest { SegmentId = setup.Segment.Id });
            var feed = await BackendProcess.ConnectedAsync(client.GetTimingScoringFeedHub());
            var backup = await BackendProcess.ConnectedAsync(client.GetBackupConfigurationHub());
            await backup.Invoke<SaveBackupStateResponse>("SaveBackupState", new SaveBackupStateRequest { IsMain = true });

            // The hub publishes on a task of its own: each send is awaited in the record.
            await feed.Invoke<Response>("SendAllCompetitionTopics", new SendAllCompetitionTopicsRequest { CompetitionId = setup.Competition.Id });
            await SettledAsync(record, line => line.StartsWith("STF-T20-FSK-TournamentNode\t"), backend);
            await feed.Invoke<Response>("SendSegmentStartListTopics", new SendSegmentStartListTopicsRequest { SegmentId = setup.Segment.Id });
            var lines = await SettledAsync(record, IsStartList, backend);
            var nodes = lines.Where(line => line.StartsWith("STF-T20-FSK-TournamentNode\t")).ToList();
            var unitResult = lines.Single(IsStartList);
            var publishedOrder = unitResult.Split("ParticipantId=\"T20-").Skip(1)
                .OrderBy(result => int.Parse(Regex.Match(result, "\\bOrder=(\\d+)").Groups[1].Value))
                .Select(result => result.Substring(0, result.IndexOf('"')));
            var drawnOrder = startList.Entries.OrderBy(entry => entry.StartNumber)
                .Select(entry => new[] { "Berg", "Dahl" }.Single(name => entry.DisplayName.Contains(name, StringComparison.OrdinalIgnoreCase)));

            Assert.Contains(nodes, node => node.Contains("Name=\"Feed Cup\""));
            Assert.Contains(nodes, node => node.Contains("Name=\"Men - Short Program\""));
            Assert.Contains(lines, line => line.StartsWith("STF-T20-FSK-Person\t") && line.Contains("PersonId=\"T20-Dahl\"") && line.Contains("LastName=\"Dahl\""));
            Assert.Equal(drawnOrder, publishedOrder);
            Assert.Contains(lines, line => line.StartsWith("STF-T20-FSK-Result\t") && line.Contains("ResultId=\"CU_") && line.Contains("Status=STARTLIST}"));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }

    /// <summary>The segment's result as its start list.</summary>
    private static bool IsStartList(string line) =>
        line.StartsWith("STF-T20-FSK-Result\t") && line.Contains("ResultId=\"RE_") && line.Contains("Status=STARTLIST}");

    /// <summary>The feed's samples in the record once one of them matches and no more come for a second (within 30 s).</summary>
    private static async Task<string[]> SettledAsync(string record, Func<string, bool> match, BackendProcess backend)
    {
        var lines = Array.Empty<string>();
        for (var wait = 0; wait < 30; wait++)
        {
            var before = lines.Length;
            // Only the feed's topics; the bus's own liveliness samples go on meanwhile.
            lines = File.Exists(record) ? File.ReadLines(record).Where(line => line.StartsWith("STF-T20-FSK-")).ToArray() : Array.Empty<string>();
            if (lines.Length == before && lines.Any(match))
            {
                return lines;
            }
            await Task.Delay(1000);
        }
        throw new Xunit.Sdk.XunitException("No such sample was recorded.\n" + backend.Output);
    }

    /// <summary>The first line of the stand-in's record that matches, once the feed has written it (10 s at most).</summary>
    private static async Task<string> RecordedAsync(string record, Func<string, bool> match)
    {
        for (var i = 0; i < 50 && !(File.Exists(record) && File.ReadLines(record).Any(match)); i++)
            await Task.Delay(200);
        return File.ReadLines(record).First(match);
    }
}
