using System.Text.Json.Nodes;
using System.Diagnostics;
using Backend.Tests.Competition;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Print;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using UglyToad.PdfPig;
using Xunit;

namespace Backend.Tests.Print;

/// <summary>
/// The print part (028) through 076's client: reports of a saved competition are written as CP
/// documents into the list tool output folder and rendered into PDFs by the list tool stand-in
/// (stubs/ListTool), which the StListtool environment variable names.
/// </summary>
[Collection("Backend")]
public class PrintTests
{
    private readonly BackendFixture _fixture;

    public PrintTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private static string ListTool => Path.Combine(BackendProcess.AppDirectory, OperatingSystem.IsWindows() ? "ListTool.exe" : "ListTool");

    /// <summary>A backend whose list tool output folder exists and whose list tool is the stand-in.</summary>
    private static Task<BackendProcess> StartWithListToolAsync()
    {
        Environment.SetEnvironmentVariable("StListtool", ListTool);
        var output = Directory.CreateTempSubdirectory("melbevex-listtool-").FullName;
        return BackendProcess.StartAsync(settings => settings["ListToolOutputPath"] = output);
    }

    private static CreatePdfSegmentRequest SegmentRequest(Setup setup, PrintTable printTable) => new()
    {
        PrintThat = printTable,
        SegmentId = new Identifier { Id = setup.Segment.Id },
        CategoryId = new Identifier { Id = setup.Category.Id },
        CompetitionId = new Identifier { Id = setup.Competition.Id }
    };

    private static string TextOf(byte[] pdf)
    {
        using var document = PdfDocument.Open(pdf);
        return string.Join("\n", document.GetPages().Select(page => page.Text));
    }

    [Fact]
    public async Task A_segment_pdf_shows_the_competition_the_segment_and_its_skaters()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Print Cup");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());

        var response = await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.OfficialStartLists));

        var text = TextOf(response.PdfData);
        Assert.Contains("Print Cup", text);
        Assert.Contains("Short Program", text);
        Assert.Contains("BERG", text, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("DAHL", text, StringComparison.OrdinalIgnoreCase);
        Assert.EndsWith(".pdf", response.PdfFileName);
    }

    [Fact]
    public async Task The_result_book_binds_the_reports_of_the_competition()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Book Cup");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.GroupProtocols));
        await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.KrippScoreList));

        var created = await print.Invoke<Response>("CreateResultBook", new CreateResultBookRequest { CompetitionEventId = new Identifier { Id = setup.Competition.Id } });

        Assert.False(created.HasErrors, created.ErrorMessage);
        var resultBookXml = Path.Combine(BackendProcess.AppDirectory, "Export", setup.Competition.ShortName, "PDF", "Resultbook.xml");
        Assert.True(File.Exists(resultBookXml), resultBookXml + " was not written.");
        var book = Path.ChangeExtension(resultBookXml, ".pdf");
        using (var binder = Process.Start(ListTool, new[] { "/BOOK:" + resultBookXml, "/PDF:" + book })!)
        {
            await binder.WaitForExitAsync();
            Assert.Equal(0, binder.ExitCode);
        }
        var text = TextOf(await File.ReadAllBytesAsync(book));
        Assert.Contains("Book Cup", text);
        Assert.Contains("GroupProtocols", text);
        Assert.Contains("KrippScoreList", text);
    }

    [Fact]
    public async Task Without_a_list_tool_output_folder_no_pdf_is_made()
    {
        var setup = await CompetitionTests.CreateCompetitionAsync(_fixture.Client, "Folder Cup");
        var print = await BackendProcess.ConnectedAsync(_fixture.Client.GetPrintHub());

        var error = await Assert.ThrowsAsync<HubException>(() => print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.OfficialStartLists)));

        Assert.Contains("Path for MelbeVexReport.cp was wrong or not exist", error.Message);
    }
}
