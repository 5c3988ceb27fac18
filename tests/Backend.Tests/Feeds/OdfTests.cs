using Backend.Tests.Competition;
using HovtpServer;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Export;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using WelvitorServer;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The data feed (part 025): messages built from a saved competition (here the participant list
/// and a segment's detailed result) go to the feed's HTTP receivers (stand-in stubs/HovtpServer)
/// and are stored for export; skating archive files are written into the export folder; a
/// schedule document is imported into the database. Each test runs its own backend, as the
/// receivers it saves stay.
/// </summary>
public class OdfTests
{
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
        BackendProcess.MariaDb("USE `" + backend.DatabaseName + "`; INSERT INTO Person (Id, FirstName, LastName) VALUES (" + personId + ", 'Ida', '" + lastName + "'); "
            + "INSERT INTO AccreditationPerson (CompetitionSetting_Id, AccreditationId, AccreditationStatus, MainFunctionId, Person_Id) SELECT Setting_Id, 'A" + personId + "', " + status + ", "
            + (mainFunctionId == null ? "NULL" : "'" + mainFunctionId + "'") + ", " + personId + " FROM Competition WHERE Id = " + competitionId);
    }

    /// <summary>The feed's web clients send only from the main backend, which the client initialises.</summary>
    private static async Task SendToAsync(ServiceFactory client, Receiver receiver)
    {
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        var hovtp = await BackendProcess.ConnectedAsync(client.GetHovtpHub());
        await hovtp.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [new SettingDto { ConnectionName = "Feed", EndPointExtension = "hovtp", IpAddress = "127.0.0.1", Port = receiver.Port.ToString(), UseConnection = true }]
        });
    }

    [Fact]
    public async Task A_participant_message_of_a_saved_competition_reaches_the_receiver_and_is_stored()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Feed Cup");
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        var created = await CreateParticipantMessageAsync(odf, competition.Id);

        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        var posted = await receiver.WaitForAsync(r => r.Body.Contains("DT_PARTIC"), TimeSpan.FromSeconds(20));
        Assert.NotNull(posted);
        Assert.Contains("<OdfBody", posted.Body);
        Assert.Contains("Version=\"1\"", posted.Body);
        var export = await BackendProcess.ConnectedAsync(client.GetOdfExportHub());
        var stored = await export.Invoke<OdfExportXmlResponse>("ExportAllCompetitionOdfMessages", new OdfExportCompetitionXmlRequest { CompetitionId = new Identifier { Id = competition.Id } });
        var message = Assert.Single(stored.OdfXmls);
        Assert.Equal("DT_PARTIC", message.OdfMessageType);
        Assert.Equal(1, message.Version);
    }

    [Fact]
    public async Task Segment_and_category_messages_go_out_as_the_document_types_their_screens_mean()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Detail Cup");
        await SendToAsync(client, receiver);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await odf.Invoke<Response>("CreateSegmentOdf", new CreateSegmentOdfRequest { SegmentIdentifier = new Identifier { Id = setup.Segment.Id }, MessageType = OdfTableSegment.DtDetailedResult });

        var posted = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_RESULT\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(posted);
        Assert.Contains("SubEventName=\"Short Program\"", posted.Body);

        // The run segment's start list opens with the segment's configuration; the ODF screen
        // sends the category's entry list.
        await odf.Invoke<Response>("SendStartList", new SendStartListRequest { SegmentId = setup.Segment.Id });
        await odf.Invoke<Response>("SendEntryList", new SendEntryListRequest { CategoryId = setup.Category.Id });

        var config = await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_CONFIG\""), TimeSpan.FromSeconds(20));
        Assert.NotNull(config);
        Assert.Contains("Code=\"JUDGES\"", config.Body);
        Assert.NotNull(await receiver.WaitForAsync(r => r.Body.Contains("DocumentType=\"DT_ENTRIES\""), TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task A_skating_archive_detailed_result_writes_the_result_its_element_times_and_its_oac_values()
    {
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Osa Cup");
        var folder = Path.Combine(BackendProcess.AppDirectory, "Export", setup.Competition.ShortName);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await odf.Invoke<Response>("CreateSkatingArchiveOdf", new CreateSegmentOdfRequest { SegmentIdentifier = new Identifier { Id = setup.Segment.Id }, MessageType = OdfTableSegment.DtDetailedResult });

        var files = Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories);
        Assert.Equal(3, files.Length);
        Assert.All(files, f => Assert.EndsWith("Skating Archive", Path.GetDirectoryName(f)));
        Assert.All(files, f => Assert.Contains("DocumentType=\"DT_RESULT\"", File.ReadAllText(f)));
        Assert.Contains(files, f => f.EndsWith("_Element_Time.xml"));
        Assert.Contains(files, f => f.EndsWith("_OAC.xml"));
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
        Assert.Contains("Status=\"NPR\"", posted.Body);
    }

    [Fact]
    public async Task An_unknown_modification_indicator_is_refused_and_nothing_is_sent()
    {
        using var receiver = new Receiver();
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Refused Cup");
        var hovtp = await BackendProcess.ConnectedAsync(client.GetHovtpHub());
        await hovtp.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [new SettingDto { ConnectionName = "Feed", EndPointExtension = "hovtp", IpAddress = "127.0.0.1", Port = receiver.Port.ToString(), UseConnection = true }]
        });
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        await Assert.ThrowsAnyAsync<HubException>(() => odf.Invoke<CreateCompetitionOdfResponse>("CreateCompetitionOdf", new CreateCompetitionOdfRequest
        {
            CompetitionIdentifier = new Identifier { Id = competition.Id },
            MessageType = OdfTableCompetition.Schedule,
            OdfModificationIndicator = (OdfModificationIndicatorTypeDto)99
        }));

        await Task.Delay(2000);
        Assert.DoesNotContain(receiver.Requests, r => r.Body.Contains("DT_SCHEDULE"));
    }

    [Fact]
    public async Task An_imported_schedule_creates_the_competition()
    {
        await using var backend = await BackendProcess.StartAsync();
        var client = backend.CreateClient();
        var import = await BackendProcess.ConnectedAsync(client.GetOdfImportHub());

        await import.Invoke<Response>("ImportDtSchedule",
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><OdfBody CompetitionCode=\"OWG2026\" DocumentCode=\"FSK-------------------------------\" DocumentType=\"DT_SCHEDULE\" Version=\"1\"><Competition /></OdfBody>");

        var hub = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        var settings = await hub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
        var imported = Assert.Single(settings.Settings);
        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = imported.SettingsId.Id });
        Assert.Equal("owg2026", Assert.Single(list.Competitions).ShortName);
    }

    [Fact]
    public async Task Without_the_performance_mode_the_feed_opens_no_link_to_the_feed_server()
    {
        using var server = new FramedTcpServer();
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
        await Task.Delay(3000);

        Assert.True(created.ResultOdfCompetitionMessage.Successful);
        Assert.Equal(0, server.ConnectionCount);
        Assert.Empty(server.Messages);
    }

    [Fact]
    public async Task In_the_performance_mode_a_participant_message_goes_to_the_feed_server_over_tcp()
    {
        using var server = new FramedTcpServer();
        await using var backend = await BackendProcess.StartAsync(settings =>
        {
            settings["OdfServerAddress"] = server.Address;
            settings["OdfServerPort"] = server.Port.ToString();
        }, BackendProcess.Grant(UserMode.Performance));
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Tcp Cup");
        Accredit(backend, competition.Id, 9002, "Moe", 0);
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        await competitions.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());
        for (var i = 0; i < 100 && server.ConnectionCount == 0; i++)
            await Task.Delay(100);
        var odf = await BackendProcess.ConnectedAsync(client.GetOdfHub());

        var created = await CreateParticipantMessageAsync(odf, competition.Id);

        Assert.True(created.ResultOdfCompetitionMessage.Successful, created.ResultOdfCompetitionMessage.ResultMessage);
        var sent = await server.WaitForAsync(m => m.Contains("DT_PARTIC"), TimeSpan.FromSeconds(20));
        Assert.NotNull(sent);
        Assert.Contains("MOE", sent.ToUpperInvariant());
    }
}
