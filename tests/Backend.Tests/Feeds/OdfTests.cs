/*
 * Integration tests that start their own backend process, save competitions, categories, segments,
 * officials or raw database rows, and then trigger feed messages through the ODF hub or through
 * side effects such as drawing a start order or changing a skater's status. Each test then waits
 * for the XML to arrive, either in the HTTP Receiver's request list or in the FramedTcpServer's
 * message list. It checks document types, document codes, versions and attributes by substring and
 * regex matching. Some tests also read stored messages through the export hub, files written under
 * the export folder, or competitions through the competition hub. The order of setup matters: the
 * HTTP receiver is registered or the TCP link is opened before a message is created, so that the
 * message can be awaited where it lands.
 */
using Backend.Tests.Competition;
using Backend.Tests.Print;
using Backend.Tests.RunSegment;
using HovtpServer;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Export;
using ServiceContracts.Odf.Models;
using ServiceContracts.RunPerformance;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using System.Text.RegularExpressions;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The data feed (MelbeVex.Odf): messages built from a saved competition (here the participant list
/// and a segment's detailed result) go to the feed's HTTP receivers (stand-in stubs/HovtpServer)
/// and are stored for export; in the performance mode (the tests' grant) they also go over TCP to
/// the feed server (stand-in FramedTcpServer); skating archive files are written into the export
/// folder; a schedule document is imported into the database. Each test runs its own backend, as
/// the receivers it saves stay.
/// </summary>
public class OdfTests
{
    /// <summary>
    /// Saves a bare competition with a fixed place and dates and returns the saved detail. The
    /// short name is the first three characters of the name, for example "Feed Cup" gives "Fee", so
    /// a name shorter than three characters makes Substring throw ArgumentOutOfRangeException
    /// before anything is saved.
    /// </summary>
    private static async Task<CompetitionDetailsDto> SaveCompetitionAsync(ServiceFactory client, string name)
    {
        var hub = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        return (await hub.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest
        {
            Setting = new CompetitionDetailsDto { Name = name, ShortName = name.Substring(0, 3), Place = "Oslo", StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 3) }
        })).Detail;
    }

    /// <summary>The participant message of a competition, created through OdfHub.</summary>
    private static Task<CreateCompetitionOdfResponse> CreateParticipantMessageAsync(IHubProxy odf, int competitionId) =>
        odf.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", new CreateCompetitionOdfRequest
        {
            CompetitionIdentifier = new Identifier { Id = competitionId },
            MessageType = OdfTableCompetition.Partic,
            OdfModificationIndicator = OdfModificationIndicatorTypeDto.New
        });

    /// <summary>Accredits a new person (with the given accreditation status and main function) in the competition.</summary>
    internal static void Accredit(BackendProcess backend, int competitionId, int personId, string lastName, int status, string mainFunctionId = null)
    {
        // Sends one SQL script: it selects the test database, inserts the Person row with the
        // explicit id, then copies the competition's Setting_Id into a new AccreditationPerson row
        // through INSERT ... SELECT. The accreditation id is "A" plus the person id, for example
        // 9001 gives 'A9001'. A null main function is written as SQL NULL and any other value as a
        // quoted literal. If no Competition row has the given id, the SELECT returns nothing and
        // only the person is inserted.
        BackendProcess.MariaDb("USE `" + backend.DatabaseName + "`; INSERT INTO Person (Id, FirstName, LastName) VALUES (" + personId + ", 'Ida', '" + lastName + "'); "
            + "INSERT INTO AccreditationPerson (CompetitionSetting_Id, AccreditationId, AccreditationStatus, MainFunctionId, Person_Id) SELECT Setting_Id, 'A" + personId + "', " + status + ", "
            + (mainFunctionId == null ? "NULL" : "'" + mainFunctionId + "'") + ", " + personId + " FROM Competition WHERE Id = " + competitionId);
    }

    /// <summary>The feed's web clients send only from the main backend, which the client initialises.</summary>
    private static async Task SendToAsync(ServiceFactory client, Receiver receiver)
    {
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        // InitBackend has to come before the HTTP settings are saved so that this backend is the
        // one that posts to the receiver.
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        var hovtp = await BackendProcess.ConnectedAsync(client.GetHovtpHub());
        // Registers one enabled connection at the loopback address on the receiver's own port,
        // with the "hovtp" path extension. The port is passed as a string because SettingDto
        // carries it that way.
        await hovtp.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [new SettingDto { ConnectionName = "Feed", EndPointExtension = "hovtp", IpAddress = "127.0.0.1", Port = receiver.Port.ToString(), UseConnection = true }]
        });
    }

    /// <summary>
    /// Starts the backend in the performance mode (the tests' grant for the feed's TCP link),
    /// pointed at <paramref name="server"/>; the link opens once <see cref="LinkAsync"/> runs.
    /// </summary>
    private static Task<BackendProcess> StartInPerformanceModeAsync(FramedTcpServer server) =>
        BackendProcess.StartAsync(settings =>
        {
            // The address and port go into the backend's startup settings, so the TCP link has its
            // target before the process starts; the Grant argument below is what turns on
            // performance mode.
            settings["OdfServerAddress"] = server.Address;
            settings["OdfServerPort"] = server.Port.ToString();
        }, BackendProcess.Grant(UserMode.Performance));

    /// <summary>The client initialises the backend, which then connects to the feed server.</summary>
    private static async Task LinkAsync(ServiceFactory client, FramedTcpServer server)
    {
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        // Polls at most 100 times with 100 ms between checks, so it waits about 10 seconds, and it
        // stops as soon as the server reports a connection. No assertion is made here, so a link
        // that never opens only shows up later as a timed-out WaitForAsync.
        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);
    }

    /// <summary>A backend in the performance mode, linked to the feed server.</summary>
    private static async Task<BackendProcess> StartLinkedAsync(FramedTcpServer server)
    {
        var backend = await StartInPerformanceModeAsync(server);
        // The client created here is used only for the InitBackend call. Tests create their own
        // clients afterwards for the hubs they use.
        await LinkAsync(backend.CreateClient(), server);
        return backend;
    }

    /// <summary>
    /// Returns the hub's Response without checking it; callers judge success by what arrives at the
    /// server or receiver.
    /// </summary>
    private static Task<Response> SendSegmentMessageAsync(IHubProxy odf, int segmentId, OdfTableSegment messageType) =>
        odf.Invoke<Response>("CreateSegmentOdf", new CreateSegmentOdfRequest { SegmentIdentifier = new Identifier { Id = segmentId }, MessageType = messageType });

    /// <summary>
    /// Captures the quoted value of the first DocumentCode attribute, for example
    /// DocumentCode="FSK---" gives FSK---. When there is no such attribute, Groups[1].Value is an
    /// empty string, so an assertion on it fails with a mismatch rather than throwing.
    /// </summary>
    private static string DocumentCode(string message) => Regex.Match(message, "DocumentCode=\"([^\"]*)\"").Groups[1].Value;

    [Fact]
    public async Task A_participant_message_of_a_saved_competition_reaches_the_receiver_and_is_stored()
    {
        // The receiver and the backend are both disposed at the end of the test by the using
        // declarations.
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Feed Cup");
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // The participant message is created only after the receiver is registered, so its post
        // can be awaited below.
        var created = await CreateParticipantMessageAsync(odf, competition.Id);

        // The ResultMessage is passed as the failure text, so a refused message reports the
        // backend's own reason.
        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        // A null result is treated as no matching post within 20 seconds, which the NotNull
        // assertion then reports.
        var posted = await receiver.WaitForAsync(r => r.Body.Contains("DT_PARTIC"), TimeSpan.FromSeconds(20));
        Assert.NotNull(posted);
        Assert.Contains("<OdfBody", posted.Body);
        // The first participant message of a fresh competition carries version 1.
        Assert.Contains("Version=\"1\"", posted.Body);
        var export = await BackendProcess.ConnectedAsync(client.GetOdfExportHub());
        var stored = await export.Invoke<OdfExportXmlResponse>("ExportAllCompetitionOdfMessages", new OdfExportCompetitionXmlRequest { CompetitionId = new Identifier { Id = competition.Id } });
        // The export must hold exactly one stored message for this competition, with the same type
        // and version as the post.
        var message = Assert.Single(stored.OdfXmls);
        Assert.Equal("DT_PARTIC", message.OdfMessageType);
        Assert.Equal(1, message.Version);
    }

    /// <summary>
    /// No receiver is registered here; the versions are read back from the stored messages through
    /// the export hub.
    /// </summary>
    [Fact]
    public async Task The_participant_message_of_a_second_competition_starts_its_own_version_sequence()
    {
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var first = await SaveCompetitionAsync(client, "First Cup");
        var second = await SaveCompetitionAsync(client, "Second Cup");
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await CreateParticipantMessageAsync(odf, first.Id);
        // The first competition already has a participant message at version 1. If versions were
        // counted across competitions, the second competition's message would be version 2.
        await CreateParticipantMessageAsync(odf, second.Id);

        var export = await BackendProcess.ConnectedAsync(client.GetOdfExportHub());
        var stored = await export.Invoke<OdfExportXmlResponse>("ExportAllCompetitionOdfMessages", new OdfExportCompetitionXmlRequest { CompetitionId = new Identifier { Id = second.Id } });
        // Only the second competition's messages are exported, and its single message must start
        // again at version 1.
        Assert.Equal(1, Assert.Single(stored.OdfXmls).Version);
    }

    [Fact]
    public async Task Segment_and_category_messages_go_out_as_the_document_types_their_screens_mean()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        // CompetitionTests.CreateCompetitionAsync supplies a competition together with a category
        // and a segment, which the requests below use by id.
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Detail Cup");
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // A DtDetailedResult request is expected to go out with the document type DT_RESULT, not a
        // type named after the request.
        await odf.Invoke<Response>("CreateSegmentOdf", new CreateSegmentOdfRequest { SegmentIdentifier = new Identifier { Id = setup.Segment.Id }, MessageType = OdfTableSegment.DtDetailedResult });

        var posted = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_RESULT\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(posted);
        // The sub-event name comes from the segment created by the setup.
        Assert.Contains("SubEventName=\"Short Program\"", posted.Body);

        // The run segment's start list opens with the segment's configuration; the ODF screen
        // sends the category's entry list.
        await odf.Invoke<Response>("SendStartList", new SendStartListRequest { SegmentId = setup.Segment.Id });
        await odf.Invoke<Response>("SendEntryList", new SendEntryListRequest { CategoryId = setup.Category.Id });

        // The start-list request is expected to produce a DT_CONFIG document whose body contains
        // the JUDGES code.
        var config = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_CONFIG\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(config);
        Assert.Contains("Code=\"JUDGES\"", config.Body);
        Assert.NotNull(await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_ENTRIES\""), TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task The_entry_list_of_a_second_category_starts_its_own_version_sequence()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var men = await CompetitionTests.CreateCompetitionAsync(client, "Version Cup");
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        // A second category in the same competition. Detail! asserts to the compiler that the save
        // returned a detail.
        var ladies = (await competitionHub.Invoke<SaveCategoryResponse>("SaveCategory", new SaveCategoryRequest
        {
            Setting = new CategoryDto { ParentEventId = men.Competition.Id, Type = CategoryTypeDto.Ladies, Level = Level.Senior, Name = "Ladies", ShortName = "L" }
        })).Detail!;
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await odf.Invoke<Response>("SendEntryList", new SendEntryListRequest { CategoryId = men.Category.Id });
        // Waiting for the men's entry list first keeps its post from being mistaken for the
        // ladies' post below.
        Assert.NotNull(await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_ENTRIES\""), TimeSpan.FromSeconds(20)));
        await odf.Invoke<Response>("SendEntryList", new SendEntryListRequest { CategoryId = ladies.Id });

        // The ladies' post is recognised by FSKW in its body, which separates it from the men's
        // entry list already received.
        var entries = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_ENTRIES\"") && r.Body.Contains("FSKW"), TimeSpan.FromSeconds(20));
        Assert.NotNull(entries);
        // Version 1 for the second category shows that entry-list versions are counted per
        // category.
        Assert.Contains("Version=\"1\"", entries.Body);
    }

    // Skating archive: the button exports the segment's result and cumulative result.

    [Fact]
    public async Task The_skating_archive_button_writes_the_result_its_element_times_its_oac_values_and_the_cumulative_result()
    {
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Osa Cup");
        // Archive files are written under Export/<competition short name> in the application
        // directory.
        var folder = Path.Combine(BackendProcess.AppDirectory, "Export", setup.Competition.ShortName);
        // The folder is deleted first so that files left from an earlier run cannot satisfy the
        // file-name assertion.
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // Two archive requests are made, one for the segment result and one for the cumulative
        // result.
        foreach (var messageType in new[] { OdfTableSegment.Result, OdfTableSegment.Cumulative_Result })
            await odf.Invoke<Response>("CreateSkatingArchiveOdf", new CreateSegmentOdfRequest { SegmentIdentifier = new Identifier { Id = setup.Segment.Id }, MessageType = messageType });

        // The search includes subfolders, and the next assertion requires every XML file to sit in
        // a directory whose path ends with "Skating Archive".
        var files = Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories);
        Assert.All(files, f => Assert.EndsWith("Skating Archive", Path.GetDirectoryName(f)));
        // Two requests are expected to produce four files. Ordinal ordering gives a fixed expected
        // order: "DT_C" sorts before "DT_R", "DT_RESULT.xml" sorts before
        // "DT_RESULT_Element_Time.xml" because '.' (0x2E) is lower than '_' (0x5F), and "_E" sorts
        // before "_O".
        Assert.Equal(new[] { "DT_CUMULATIVE_RESULT.xml", "DT_RESULT.xml", "DT_RESULT_Element_Time.xml", "DT_RESULT_OAC.xml" }, files.Select(Path.GetFileName).Order(StringComparer.Ordinal));
        Assert.Contains("DocumentType=\"DT_CUMULATIVE_RESULT\"", File.ReadAllText(files.Single(f => f.EndsWith("DT_CUMULATIVE_RESULT.xml"))));
    }

    [Fact]
    public async Task A_free_segment_sends_its_cumulative_result_once_finished_and_not_before()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var men = await CompetitionTests.CreateCompetitionAsync(client, "Total Cup");
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        var ladies = (await competitionHub.Invoke<SaveCategoryResponse>("SaveCategory", new SaveCategoryRequest
        {
            Setting = new CategoryDto { ParentEventId = men.Competition.Id, Type = CategoryTypeDto.Ladies, Level = Level.Senior, Name = "Ladies", ShortName = "L" }
        })).Detail!;
        var segmentHub = await BackendProcess.ConnectedAsync(client.GetSegmentHub());
        // Local helper that saves a free segment in the given category with the given schedule
        // status and returns its id.
        async Task<int> SaveFreeAsync(int categoryId, ScheduleStatusDto status) => (await segmentHub.Invoke<SaveSegmentResponse>("SaveSegment", new SaveSegmentRequest
        {
            Setting = new SegmentDetailDto { ParentCategoryId = categoryId, Name = "Free Skating", ShortName = "FS", SegmentType = SegmentTypeDto.Free, SegmentStatus = status, NumberOfJudges = 9 }
        })).Detail.Id;
        // The ladies' free segment stays Scheduled and the men's is Finished, so the two differ
        // only in status and category.
        var ladiesFree = await SaveFreeAsync(ladies.Id, ScheduleStatusDto.Scheduled);
        var menFree = await SaveFreeAsync(men.Category.Id, ScheduleStatusDto.Finished);
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // Both segments get the same cumulative-result request; only the finished one is expected
        // to be sent.
        await SendSegmentMessageAsync(odf, ladiesFree, OdfTableSegment.Cumulative_Result);
        await SendSegmentMessageAsync(odf, menFree, OdfTableSegment.Cumulative_Result);

        var cumulative = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_CUMULATIVE_RESULT\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(cumulative);
        // The cumulative result that arrives must be the men's, recognised by the start of its
        // document code.
        Assert.StartsWith("FSKMSINGLES", DocumentCode(cumulative.Body));
        // No post with a DT_CUMULATIVE_RESULT document type may carry a ladies document code.
        Assert.DoesNotContain(receiver.Requests, r => r.Body.Contains("DocumentType=\"DT_CUMULATIVE_RESULT\"") && DocumentCode(r.Body).StartsWith("FSKW"));
    }

    [Fact]
    public async Task An_accreditation_status_goes_out_as_its_feed_participant_code()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Status Cup");
        await SendToAsync(client, receiver);
        // An accredited person who does not take part (AccreditationStatus.NotParticipating = 2).
        Accredit(backend, competition.Id, 9001, "Lund", 2);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        var created = await CreateParticipantMessageAsync(odf, competition.Id);

        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        var posted = await receiver.WaitForAsync(r => r.Body.Contains("DT_PARTIC"), TimeSpan.FromSeconds(20));
        Assert.NotNull(posted);
        // The participant message must carry the code NPR for accreditation status 2.
        Assert.Contains("Status=\"NPR\"", posted.Body);
    }

    [Fact]
    public async Task An_unknown_modification_indicator_is_refused_and_nothing_is_sent()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Refused Cup");
        // The receiver is registered without calling InitBackend first, unlike SendToAsync.
        var hovtp = await BackendProcess.ConnectedAsync(client.GetHovtpHub());
        await hovtp.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [new SettingDto { ConnectionName = "Feed", EndPointExtension = "hovtp", IpAddress = "127.0.0.1", Port = receiver.Port.ToString(), UseConnection = true }]
        });
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // 99 is cast to the enum even though no member is defined for it. The backend's refusal
        // reaches the client as a HubException, which ThrowsAnyAsync accepts, including derived
        // types.
        await Assert.ThrowsAnyAsync<HubException>(() => odf.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", new CreateCompetitionOdfRequest
        {
            CompetitionIdentifier = new Identifier { Id = competition.Id },
            MessageType = OdfTableCompetition.Schedule,
            OdfModificationIndicator = (OdfModificationIndicatorTypeDto)99
        }));

        // A missing post cannot be awaited, so the test waits a fixed two seconds before checking
        // that no DT_SCHEDULE request arrived.
        await Task.Delay(2000);
        Assert.DoesNotContain(receiver.Requests, r => r.Body.Contains("DT_SCHEDULE"));
    }

    [Fact]
    public async Task The_schedule_of_a_team_event_carries_the_discipline_code_of_its_updates()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Team Cup");
        var hub = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        // A team competition that reuses the first competition's SettingsId, so both belong to the
        // same settings record.
        var team = (await hub.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest
        {
            Setting = new CompetitionDetailsDto { Name = "Team Event", ShortName = "TE", IsTeamCompetition = true, SettingsId = competition.SettingsId }
        })).Detail;
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        // Both the schedule and the schedule update are created for the team competition, and each
        // must report success.
        foreach (var messageType in new[] { OdfTableCompetition.Schedule, OdfTableCompetition.ScheduleUpdate })
        {
            var created = await odf.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier { Id = team.Id },
                MessageType = messageType,
                OdfModificationIndicator = OdfModificationIndicatorTypeDto.New
            });
            Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        }

        var schedule = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_SCHEDULE\""), TimeSpan.FromSeconds(20));
        var update = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_SCHEDULE_UPDATE\""), TimeSpan.FromSeconds(20));
        // The schedule's document code must be "FSK" padded with 31 dashes to 34 characters.
        Assert.Equal("FSK".PadRight(34, '-'), DocumentCode(schedule.Body));
        // The update must carry exactly the schedule's document code.
        Assert.Equal(DocumentCode(update.Body), DocumentCode(schedule.Body));
    }

    [Fact]
    public async Task An_imported_schedule_creates_the_competition()
    {
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var import = await BackendProcess.ConnectedAsync(client.GetOdfImportHub());

        // The import payload is a minimal DT_SCHEDULE document with only a competition code, a
        // document code and an empty Competition element.
        await import.Invoke<Response>("ImportDtSchedule",
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><OdfBody CompetitionCode=\"OWG2026\" DocumentCode=\"FSK-------------------------------\" DocumentType=\"DT_SCHEDULE\" Version=\"1\"><Competition /></OdfBody>");

        var hub = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        var settings = await hub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
        // A fresh backend starts with no settings, so exactly one settings record means the import
        // created it.
        var imported = Assert.Single(settings.Settings);
        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = imported.SettingsId.Id });
        // The imported competition's short name is expected to be the CompetitionCode in lower
        // case.
        Assert.Equal("owg2026", Assert.Single(list.Competitions).ShortName);
    }

    [Fact]
    public async Task Without_the_performance_mode_the_feed_opens_no_link_to_the_feed_server()
    {
        using var server = new FramedTcpServer();
        // The feed server address is set the same way as in performance mode, but without the
        // Grant, so this test isolates the mode as the only difference.
        await using var backend = await BackendProcess.StartAsync(settings =>
        {
            settings["OdfServerAddress"] = server.Address;
            settings["OdfServerPort"] = server.Port.ToString();
        });
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Link Cup");
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());
        // Saving the address reconnects only a link that the mode let start.
        await odf.Invoke<OdfConnectionResponse>("SaveOdfConnectionSettings", new OdfConnectionRequest
        {
            Connection = new ClientConnectionInformation { Address = server.Address, Port = server.Port.ToString() },
            ConnectionBackup = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty }
        });

        var created = await CreateParticipantMessageAsync(odf, competition.Id);
        // Three seconds give any connection attempt time to happen before the server is checked
        // for silence.
        await Task.Delay(3000);

        // Message creation still succeeds even though nothing goes over TCP.
        Assert.True(created.ResultOdfCompetitionMessage.Successful);
        Assert.Equal(0, server.ConnectionCount);
        Assert.Empty(server.Messages);
    }

    [Fact]
    public async Task In_the_performance_mode_a_participant_message_goes_to_the_feed_server_over_tcp()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartInPerformanceModeAsync(server);
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Tcp Cup");
        // The person is accredited with status 0 before linking, so the participant message has an
        // entry to carry.
        Accredit(backend, competition.Id, 9002, "Moe", 0);
        // The link is opened only after the data exists, and the test then waits for the server to
        // see a connection.
        await LinkAsync(client, server);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        var created = await CreateParticipantMessageAsync(odf, competition.Id);

        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        var sent = await server.WaitForAsync(m => m.Contains("DT_PARTIC"), TimeSpan.FromSeconds(20));
        Assert.NotNull(sent);
        // The body is upper-cased so the check passes whatever case the family name is written in.
        Assert.Contains("MOE", sent.ToUpperInvariant());
    }

    // DT_RESULT through the feed's TCP link.

    [Fact]
    public async Task A_men_and_a_ladies_short_program_get_distinct_complete_result_system_codes()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartLinkedAsync(server);
        var client = backend.CreateClient();
        var men = await CompetitionTests.CreateCompetitionAsync(client, "Code Cup");
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        // A ladies category is added beside the men's category from the setup, so that two short
        // programs can be compared.
        var ladies = (await competitionHub.Invoke<SaveCategoryResponse>("SaveCategory", new SaveCategoryRequest
        {
            Setting = new CategoryDto { ParentEventId = men.Competition.Id, Type = CategoryTypeDto.Ladies, Level = Level.Senior, Name = "Ladies", ShortName = "L" }
        })).Detail!;
        var segmentHub = await BackendProcess.ConnectedAsync(client.GetSegmentHub());
        var ladiesShort = (await segmentHub.Invoke<SaveSegmentResponse>("SaveSegment", new SaveSegmentRequest
        {
            Setting = new SegmentDetailDto { ParentCategoryId = ladies.Id, Name = "Short Program", ShortName = "SP", SegmentType = SegmentTypeDto.Short, SegmentStatus = ScheduleStatusDto.Scheduled, NumberOfJudges = 9 }
        })).Detail;
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await SendSegmentMessageAsync(odf, men.Segment.Id, OdfTableSegment.Result);
        var menResult = await server.WaitForAsync(m => m.Contains("DT_RESULT"), TimeSpan.FromSeconds(20));
        await SendSegmentMessageAsync(odf, ladiesShort.Id, OdfTableSegment.Result);
        // Excluding the men's exact string makes this wait return the second DT_RESULT rather than
        // the first one again.
        var ladiesResult = await server.WaitForAsync(m => m.Contains("DT_RESULT") && m != menResult, TimeSpan.FromSeconds(20));

        // The two expected codes are 34 characters long, like the padded schedule code, and differ
        // only in their fourth character, M for the men and W for the ladies.
        Assert.Equal("FSKMSINGLES-ADULT-----QUAL000100--", DocumentCode(menResult));
        Assert.Equal("FSKWSINGLES-ADULT-----QUAL000100--", DocumentCode(ladiesResult));
    }

    [Fact]
    public async Task A_segment_result_lists_its_judges_with_function_group_and_position()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartLinkedAsync(server);
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Panel Cup");
        var judge = await CompetitionTests.SavePersonAsync(await BackendProcess.ConnectedAsync(client.GetPeopleHub()), "Jon", "Judge", PersonGender.Male);
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        // The person is saved as the segment's judge at official index 3.
        await competitionHub.Invoke<Response>("SaveSegmentOfficials", new SaveSegmentOfficialsRequest
        {
            SegmentId = setup.Segment.Id,
            Officials = [new SaveSegmentOfficial { Id = judge.Id, OfficialType = SegmentOfficialType.Judge, OfficialIndex = 3 }]
        });
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await SendSegmentMessageAsync(odf, setup.Segment.Id, OdfTableSegment.Result);

        var result = await server.WaitForAsync(m => m.Contains("DT_RESULT"), TimeSpan.FromSeconds(20));
        // The lazy, single-line match takes the first Official element, even across line breaks,
        // so the assertions below see only that official.
        var official = Regex.Match(result, "<Official .*?</Official>", RegexOptions.Singleline).Value;
        Assert.Contains("Function=\"JU\"", official);
        // The POSITION value is expected to match the official index 3 saved above.
        Assert.Matches("Code=\"POSITION\"[^>]*Value=\"3\"", official);
        Assert.Matches("Code=\"GROUP\"[^>]*Value=\"JUDGE\"", official);
    }

    // DT_RESULT and DT_CURRENT on a start-list change.

    [Fact]
    public async Task A_drawn_start_order_sends_the_segment_result_and_its_current_message()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartLinkedAsync(server);
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Draw Cup");

        // No ODF call is made here; drawing the start order alone is expected to send both
        // messages over the link.
        await PrintTests.DrawAsync(client, setup);

        var current = await server.WaitForAsync(m => m.Contains("DocumentType=\"DT_CURRENT\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(current);
        Assert.Contains("ResultStatus=\"LIVE\"", current);
        // Server.Messages is checked only after DT_CURRENT has arrived, so the DT_RESULT must
        // already be among the received messages by then.
        Assert.Contains(server.Messages, m => m.Contains("DocumentType=\"DT_RESULT\""));
    }

    // DT_SCHEDULE while a segment runs.

    [Fact]
    public async Task The_schedule_of_a_competition_whose_segment_runs_shows_it_running()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartLinkedAsync(server);
        // The short program is seeded directly into this backend's database, which is why the ids
        // below come from RunSegmentTests.
        RunSegmentTests.SeedShortProgram(backend);
        var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await runSegment.Invoke<Response>("SelectSegment", new SelectSegmentRequest { SegmentId = RunSegmentTests.SegmentId });
        // The first warm-up group is chosen by order id 1 before the warm-up starts.
        await runSegment.Invoke<Response>("SelectStartListItem", new SelectStartListItemRequest { SelectionType = StartListSelectionTypes.WarmupGroup, OrderId = 1 });
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.StartWarmupGroup, SelectionType = StartListSelectionTypes.WarmupGroup });
        // Waiting for WarmupGroupOnIce makes sure the segment is running when the schedule is
        // built below.
        await RunSegmentTests.StateWhenAsync(runSegment, state => state.Status == RunSegmentStatus.WarmupGroupOnIce);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        var created = await odf.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", new CreateCompetitionOdfRequest
        {
            CompetitionIdentifier = new Identifier { Id = 900111 }, // the seeded competition
            MessageType = OdfTableCompetition.Schedule,
            OdfModificationIndicator = OdfModificationIndicatorTypeDto.New
        });

        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        var schedule = await server.WaitForAsync(m => m.Contains("DocumentType=\"DT_SCHEDULE\""), TimeSpan.FromSeconds(20));
        // The schedule must report the running segment with the RUNNING status.
        Assert.Contains("Status=\"RUNNING\"", schedule);
    }

    // DT_RESULT and DT_CUMULATIVE_RESULT when a skater's status changes in the run segment's start list.

    [Fact]
    public async Task Withdrawing_a_skater_in_the_run_segment_sends_the_segment_result_with_the_mark()
    {
        using var server = new FramedTcpServer();
        await using var backend = await StartLinkedAsync(server);
        RunSegmentTests.SeedShortProgram(backend);
        var runSegment = await BackendProcess.ConnectedAsync(backend.CreateClient().GetRunSegmentHub());
        // A segment and its first skater must be selected before a status change can be made in
        // the run segment.
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);

        // Marks the competitor result after the first, at order id 3, as withdrawn; this change
        // alone is expected to send both messages.
        await runSegment.Invoke<Response>("SetIrmRunSegment", new SetDsqFlagRequest { CompetitorResultId = RunSegmentTests.FirstResultId + 1, OrderId = 3, Status = CompetitorStatus.WithDrawn });

        var result = await server.WaitForAsync(m => m.Contains("DocumentType=\"DT_RESULT\""), TimeSpan.FromSeconds(20));
        // The withdrawn skater's result carries the mark WD.
        Assert.Matches("<Result [^>]*IRM=\"WD\"[^>]*>\\s*<Competitor[^>]*>\\s*<Composition>\\s*<Athlete[^>]*>\\s*<Description GivenName=\"Carl\" FamilyName=\"Dahl\"", result);
        // The cumulative result is also expected to go out after the status change.
        Assert.NotNull(await server.WaitForAsync(m => m.Contains("DocumentType=\"DT_CUMULATIVE_RESULT\""), TimeSpan.FromSeconds(20)));
    }
}
