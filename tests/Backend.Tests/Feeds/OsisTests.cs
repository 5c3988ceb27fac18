/*
 * Tests point the backend's OSIS connection settings at a local FramedTcpServer through the Osis
 * hub, then check whether a connection opens and what pushed XML messages do to live-hub
 * broadcasts and database rows. SaveAddressAsync is the shared first step, and
 * LinkSeededSegmentAsync builds on it for the tests that push messages. Order matters: seed the
 * program, link the segment, subscribe to the live hub, and only then push, so that no message or
 * broadcast is lost.
 */
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Osis;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The link to the outside scoring server (MelbeVex.Osis, OsisTcpClient) is a licensed feature:
/// saving its address through OsisHub reconnects the link only where the Osis licence let it start.
/// </summary>
public class OsisTests
{
    /// <summary>
    /// Returns as soon as the hub answers, without waiting for any connection, so callers must poll
    /// ConnectionCount themselves.
    /// </summary>
    internal static async Task SaveAddressAsync(ServiceFactory client, FramedTcpServer server)
    {
        var hub = await BackendProcess.ConnectedAsync(client.GetOsisHub());
        await hub.Invoke<OsisConnectionSettingsResponse>("SaveOsisConnectionSettings", new SaveOsisConnectionSettingsRequest
        {
            Main = new ClientConnectionInformation { Address = server.Address, Port = server.Port.ToString() },
            Backup = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty }
        });
    }

    /// <summary>The seeded short program as OSIS segment 31, its first skater selected, linked to the server.</summary>
    internal static async Task LinkSeededSegmentAsync(BackendProcess backend, ServiceFactory client, IHubProxy runSegment, FramedTcpServer server)
    {
        // OsisId '31' matches the Segment_ID="31" in every pushed message, which is how the
        // backend finds the seeded segment.
        BackendProcess.MariaDb($"UPDATE `{backend.DatabaseName}`.Segment SET OsisId = '31' WHERE Id = {RunSegmentTests.SegmentId}");
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        await SaveAddressAsync(client, server);
        // Polls for up to 100 × 100 ms, about 10 s, and falls through silently on timeout, so a
        // missing link surfaces later as a failed assertion.
        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);
    }

    /// <summary>
    /// Runs without a grant, so no Osis feature is licensed.
    /// </summary>
    [Fact]
    public async Task Saving_the_osis_address_opens_no_link_without_the_licence()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync();

        await SaveAddressAsync(backend.CreateClient(), server);
        // An absent connection cannot be polled for, so a fixed 3 s wait gives the backend time to
        // connect if it were going to.
        await Task.Delay(3000);

        Assert.Equal(0, server.ConnectionCount);
    }

    [Fact]
    public async Task With_the_licence_saving_the_osis_address_opens_the_link_to_it()
    {
        using var server = new FramedTcpServer();
        // The grant adds only the Osis feature, with UserMode.NotAllowed.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Osis));

        await SaveAddressAsync(backend.CreateClient(), server);

        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);
        // Exactly one connection is expected, so a second connection attempt would also fail the
        // test.
        Assert.Equal(1, server.ConnectionCount);
    }

    /// <summary>The scoring server's clear-scoreboard command (CLR) is announced as the Clear screen, which hides the clock on the live clients.</summary>
    [Fact]
    public async Task With_the_licence_the_osis_clear_scoreboard_command_is_announced_as_the_clear_screen()
    {
        using var server = new FramedTcpServer();
        // Olympic mode here, unlike the other licensed tests.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Olympic, PermissionForFeature.Osis));
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        await LinkSeededSegmentAsync(backend, client, await BackendProcess.ConnectedAsync(client.GetRunSegmentHub()), server);
        // RunContinuationsAsynchronously keeps the awaiting test code off the hub's callback
        // thread when TrySetResult runs.
        var clock = new TaskCompletionSource<ClockDetails>(TaskCreationOptions.RunContinuationsAsynchronously);
        (await BackendProcess.ConnectedAsync(client.GetLiveHub())).On<ClockDetails>("PublishClockChanges", details => clock.TrySetResult(details));

        server.Push("""<Isu_Osis><Segment_Running Segment_ID="31"><Action Command="CLR" /></Segment_Running></Isu_Osis>""");

        // WaitAsync throws a TimeoutException if no clock broadcast arrives within 20 s.
        Assert.False((await clock.Task.WaitAsync(TimeSpan.FromSeconds(20))).ShowClock);
    }

    /// <summary>A judge's grade not given yet (empty Goe) keeps its element's place, so the next grade stays on the second element.</summary>
    [Fact]
    public async Task With_the_licence_an_empty_osis_grade_keeps_the_later_grades_on_their_elements()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Osis));
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        await LinkSeededSegmentAsync(backend, client, await BackendProcess.ConnectedAsync(client.GetRunSegmentHub()), server);

        // Element 1 has an empty Goe and element 2 has Goe 2, for judge 1.
        server.Push("""<Isu_Osis><Segment_Running Segment_ID="31"><Judge_Data Judge_No="1" Reset="0"><Judge_Criteria_List /><Judge_Deduction_List /><Judge_Element_List><Element Index="1" Goe="" /><Element Index="2" Goe="2" /></Judge_Element_List></Judge_Data></Segment_Running></Isu_Osis>""");

        // Polls for up to 100 × 200 ms, about 20 s, until the table yields any row.
        var stored = "";
        for (var i = 0; i < 100 && stored == ""; i++)
        {
            await Task.Delay(200);
            // Each row becomes "idx:value" on its own line, so more than one stored row would fail
            // the equality below.
            stored = BackendProcess.MariaDb($"SELECT CONCAT(idx, ':', Judgement_Value) FROM `{backend.DatabaseName}`.JudgementsGradeOfExecution").Trim();
        }
        Assert.Equal("1:2", stored);
    }

    /// <summary>
    /// At a segment start of a team event, a feed team without its registration block (Team_Pct)
    /// gives its id to no entry; the team with one gives its id to the stored team of that number.
    /// </summary>
    [Fact]
    public async Task With_the_licence_a_feed_team_without_registration_gives_its_id_to_no_entry()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Osis));
        RunSegmentTests.SeedShortProgram(backend);
        // Unlike LinkSeededSegmentAsync, this sets OsisId in raw SQL and selects no skater; team
        // 900453 gets accreditation R7 and entry 900463.
        BackendProcess.MariaDb($"USE `{backend.DatabaseName}`; " + """
            UPDATE Competition SET IsTeamCompetition = 1; UPDATE Segment SET OsisId = '31';
            INSERT INTO Competitor (Id) VALUES (900453); INSERT INTO Team (Competitor_Id_Pk, Name) VALUES (900453, 'Team North');
            INSERT INTO AccreditationTeam (Team_Id, CompetitionSetting_Id, AccreditationId) VALUES (900453, 900101, 'R7');
            INSERT INTO Entry (Id, Category_Id, Competitor_Id, SortOrder, Status) VALUES (900463, 900201, 900453, 3, 0);
            """);
        await SaveAddressAsync(backend.CreateClient(), server);
        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);

        // T1 carries Team_Pct RegNum="R7", matching the seeded AccreditationId, while T2 has no
        // Team_Pct block.
        server.Push("""<Isu_Osis><Segment_Start Segment_ID="31"><Event><Team_List><Team ID="T1"><Team_Pct RegNum="R7" /><TeamMember_List /></Team><Team ID="T2"><TeamMember_List /></Team></Team_List></Event></Segment_Start></Isu_Osis>""");

        var stored = "";
        // Stops as soon as any entry shows T1.
        for (var i = 0; i < 100 && !stored.Contains("T1"); i++)
        {
            await Task.Delay(200);
            stored = BackendProcess.MariaDb($"SELECT Id, IFNULL(OsisId, '-') FROM `{backend.DatabaseName}`.Entry ORDER BY Id").Trim();
        }
        // Rows come back tab-separated and newline-joined; the two entries without an OsisId show
        // '-' through IFNULL.
        Assert.Equal("900461\t-\n900462\t-\n900463\tT1", stored);
    }
}
