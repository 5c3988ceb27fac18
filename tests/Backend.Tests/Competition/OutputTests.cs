/*
 * Tests the CSV, text output and skating archive hubs. On the shared fixture backend, the
 * officials assessment CSV and the start list text file are refused with "Forbidden". One test
 * therefore starts its own backend with those features granted, seeds and scores a short program
 * through the RunSegmentTests helpers, and then polls the export folder for the written files. The
 * archive tests run a local ArchiveServer, save its address on the backend first, and then ask the
 * backend to download a competition code from it.
 */
using Backend.Tests.RunSegment;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.RunPerformance;
using ServiceContracts.Csv;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.SkatingArchive;
using ServiceContracts.TextOutput;
using SkatingArchiveServer;
using Xunit;

namespace Backend.Tests.Competition;

/// <summary>
/// The CSV (MelbeVex.Csv), text output (MelbeVex.TextOutput) and skating archive
/// (MelbeVex.SkatingArchive) parts.
/// </summary>
[Collection("Backend")]
public class OutputTests
{
    /// <summary>
    /// This fixture is shared across the collection; its backend does not grant the features that
    /// the licence tests expect to be refused.
    /// </summary>
    private readonly BackendFixture _fixture;

    public OutputTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    [Fact]
    public async Task The_officials_assessment_csv_is_refused_without_its_licence()
    {
        var csv = await Hub(c => c.GetCsvHub());

        // Segment id 1 is arbitrary. The test only checks that the call throws a HubException
        // whose message contains "Forbidden".
        var error = await Assert.ThrowsAsync<HubException>(() => csv.Invoke<Response>("CreateSegmentOacCsv", new CreateSegmentOacCsvRequest { SegmentIdentifier = new Identifier { Id = 1 } }));

        Assert.Contains("Forbidden", error.Message);
    }

    [Fact]
    public async Task The_start_list_text_file_is_refused_without_its_licence()
    {
        var text = await Hub(c => c.GetTextOutputHub());

        var error = await Assert.ThrowsAsync<HubException>(() => text.Invoke<Response>("CreateStartListTextFile", new CreateStartListTextFileRequest { SegmentIdentifier = new Identifier { Id = 1 } }));

        Assert.Contains("Forbidden", error.Message);
    }

    [Fact]
    public async Task With_their_licences_the_officials_assessment_csv_and_the_start_list_file_carry_the_segment()
    {
        // A separate backend process with its own database is started and disposed when the test
        // ends. Grant passes UserMode.NotAllowed and enables the Oac and TextOutput features.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Oac, PermissionForFeature.TextOutput));
        RunSegmentTests.SeedShortProgram(backend);
        // Taking the last eight characters of the database name makes the competition name, and
        // therefore the export folder built from it, unique to this run.
        var name = "Oac" + backend.DatabaseName[^8..];
        // The UPDATE has no WHERE clause, so every Competition row in this backend's database gets
        // the new name and short name.
        BackendProcess.MariaDb($"UPDATE `{backend.DatabaseName}`.Competition SET Name = '{name}', ShortName = '{name}'");
        var folder = Path.Combine(BackendProcess.AppDirectory, "Export", name);
        await using var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        // A segment and its first skater must be selected before that skater can be marked.
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        // Judge 3 grades the 3T three steps below the others: an anomaly of the GOE ranges.
        await RunSegmentTests.MarkFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub()), await BackendProcess.ConnectedAsync(client.GetJudgesInputHub()), "3", "3", "-3");
        // Showing the scores completes the marked performance, so the outputs have judged data for
        // the deviation lines.
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.ShowScores, SelectionType = StartListSelectionTypes.Competitor });
        var segment = new Identifier { Id = RunSegmentTests.SegmentId };

        // These calls are not taken as proof that the files exist; the loop below waits for the
        // files to appear on disk.
        await (await BackendProcess.ConnectedAsync(client.GetTextOutputHub())).Invoke<Response>("CreateStartListTextFile", new CreateStartListTextFileRequest { SegmentIdentifier = segment });
        await (await BackendProcess.ConnectedAsync(client.GetCsvHub())).Invoke<Response>("CreateSegmentOacCsv", new CreateSegmentOacCsvRequest { SegmentIdentifier = segment });
        var files = new Dictionary<string, string>();
        // The loop makes at most 100 tries, 200 ms apart, which is about 20 seconds in total. It
        // stops as soon as any file contains "Combination Total Deviation". Each try reads every
        // file in the folder tree into a map from file name to text, and it keeps the previous map
        // while the folder does not exist yet.
        for (var i = 0; i < 100 && !files.Values.Any(text => text.Contains("Combination Total Deviation")); i++, await Task.Delay(200))
            files = Directory.Exists(folder) ? Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).ToDictionary(Path.GetFileName, File.ReadAllText) : files;
        // The folder is deleted before the asserts run, so its contents are checked only through
        // the map read above.
        Directory.Delete(folder, true);

        // At least three files are expected: the start list, the deviation CSV, and the file with
        // the combination totals. On failure, the message dumps every file and the backend's
        // output.
        Assert.True(files.Count >= 3, string.Join("\n----\n", files.Values) + backend.Output);
        Assert.Contains(files.Values, text => text.StartsWith("01 ") && text.Contains("Berg", StringComparison.OrdinalIgnoreCase) && text.Contains("Dahl", StringComparison.OrdinalIgnoreCase));
        var oac = Assert.Single(files.Values, text => text.Contains("Judge;;Deviation;Skater(s)/Couple(s)"));
        Assert.Contains("Men" + Environment.NewLine + "Short Program", oac);
        // This row carries the -3 given by the third judge against 3 from the others for the 3T,
        // as set up by the marking call.
        Assert.Contains("S;3;-3;;3T;;;", oac);
        var bias = Assert.Single(files.Values, text => text.Contains("Combination Total Deviation"));
        // The heading uses the upper-cased competition name, followed by two spaces and then the
        // category and segment.
        Assert.Contains($"{name.ToUpper()}  MEN SHORT PROGRAM;;;", bias);
    }

    [Fact]
    public async Task The_archive_of_a_competition_is_downloaded_and_unpacked()
    {
        // The local server serves one archive under code WC2026, holding two files.
        using var server = new ArchiveServer();
        server.AddArchive("WC2026", new Dictionary<string, string> { ["entries.xml"] = "<Entries><Entry Name=\"Berg\" /></Entries>", ["info.txt"] = "World Cup" });
        var archive = await Hub(c => c.GetSkatingArchiveHub());

        var saved = await archive.Invoke<SkatingArchiveAddressResponse>("SaveSkatingArchiveAddress", new SaveSkatingArchiveAddressRequest { SaveSkatingArchiveAddress = server.Address });
        var address = await archive.Invoke<SkatingArchiveAddressResponse>("GetSkatingArchiveAddress", new Request());
        // The download works only because the address saved above points the backend at the local
        // server.
        var download = await archive.Invoke<DownloadResponse>("GetInitialDownload", new GetInitialDownloadRequest { CompetitionCode = "WC2026" });

        Assert.Equal(server.Address, saved.SkatingArchiveAddress);
        Assert.Equal(server.Address, address.SkatingArchiveAddress);
        Assert.True(download.Successfull);
        Assert.Equal("World Cup", download.Files["info.txt"]);
        Assert.Contains("Berg", download.Files["entries.xml"]);
        // Exactly one request must reach the server, and its query must carry the event code and a
        // token.
        Assert.StartsWith("/archive?eventCode=WC2026&token=", Assert.Single(server.Requests));
    }

    [Fact]
    public async Task An_unknown_competition_code_reports_the_archive_answer()
    {
        using var server = new ArchiveServer();
        var archive = await Hub(c => c.GetSkatingArchiveHub());
        await archive.Invoke<SkatingArchiveAddressResponse>("SaveSkatingArchiveAddress", new SaveSkatingArchiveAddressRequest { SaveSkatingArchiveAddress = server.Address });

        // The server's answer for an unknown code comes through to the client inside the
        // HubException message.
        var error = await Assert.ThrowsAsync<HubException>(() => archive.Invoke<DownloadResponse>("GetInitialDownload", new GetInitialDownloadRequest { CompetitionCode = "XX0000" }));

        Assert.Contains("Unknown event code XX0000", error.Message);
    }

    [Fact]
    public async Task A_competition_code_leaving_the_download_folder_is_refused()
    {
        using var server = new ArchiveServer();
        var archive = await Hub(c => c.GetSkatingArchiveHub());
        await archive.Invoke<SkatingArchiveAddressResponse>("SaveSkatingArchiveAddress", new SaveSkatingArchiveAddressRequest { SaveSkatingArchiveAddress = server.Address });

        // A code that would leave the download folder fails without any request reaching the
        // server, and the failure is returned in the response rather than thrown.
        var download = await archive.Invoke<DownloadResponse>("GetInitialDownload", new GetInitialDownloadRequest { CompetitionCode = "../outside" });

        Assert.False(download.Successfull);
        Assert.Empty(server.Requests);
    }
}
