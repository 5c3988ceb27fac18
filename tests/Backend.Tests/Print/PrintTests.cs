/*
 * Drives the print hub end to end and checks what it makes. Most tests start their own backend
 * through StartWithListToolAsync, which gives each one a fresh list tool output folder. They build
 * a competition through other hubs, invoke a print hub method, and then inspect one of three
 * things: the PDF text (TextOf), the rows of a CP document section (Section), or the raw .cpjson
 * file in the output folder. Reports built on a start list need DrawAsync first. Score reports
 * need a marked skater whose scores are shown. Two tests use the shared fixture backend instead,
 * which has no output folder.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Text.Json.Nodes;
using Backend.Tests.RunSegment;
using CPDocument.Next.Operations;
using Backend.Tests.Competition;
using Backend.Tests.RunSegment;
using ServiceContracts.RunPerformance;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;
using ServiceContracts.RunPerformance;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using UglyToad.PdfPig;
using Xunit;

namespace Backend.Tests.Print;

/// <summary>
/// The print part (MelbeVex.Print) through ServiceContracts' client: reports of a saved competition
/// are written as CP documents into the list tool output folder and rendered into PDFs by the list
/// tool stand-in (stubs/ListTool), which the StListtool environment variable names.
/// </summary>
[Collection("Backend")]
public class PrintTests
{
    /// <summary>
    /// The shared backend, used only by the output group test and the missing folder test; every
    /// other test starts and disposes a backend of its own.
    /// </summary>
    private readonly BackendFixture _fixture;

    public PrintTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// The list tool executable in the backend's app directory, with the .exe suffix only on
    /// Windows. It is both put into StListtool and started directly by the result book test.
    /// </summary>
    private static string ListTool => Path.Combine(BackendProcess.AppDirectory, OperatingSystem.IsWindows() ? "ListTool.exe" : "ListTool");

    /// <summary>A backend whose list tool output folder exists and whose list tool is the stand-in.</summary>
    private static Task<BackendProcess> StartWithListToolAsync(string[] grant = null)
    {
        // Set before StartAsync so the value is already in place when the backend starts; every
        // test sets the same path.
        Environment.SetEnvironmentVariable("StListtool", ListTool);
        // A new temporary folder per backend, so no test sees another test's .cpjson files. The
        // helpers that call Single() on this folder depend on that.
        var output = Directory.CreateTempSubdirectory("melbevex-listtool-").FullName;
        // The folder goes into the settings under ListToolOutputPath; several tests read it back
        // from backend.SettingsFile under the same key. A null grant is passed through unchanged.
        return BackendProcess.StartAsync(settings => settings["ListToolOutputPath"] = output, grant);
    }

    /// <summary>
    /// A segment report request built from a Setup's segment, category and competition ids, with
    /// PrintThat choosing the report.
    /// </summary>
    private static CreatePdfSegmentRequest SegmentRequest(Setup setup, PrintTable printTable) => new()
    {
        PrintThat = printTable,
        SegmentId = new Identifier { Id = setup.Segment.Id },
        CategoryId = new Identifier { Id = setup.Category.Id },
        CompetitionId = new Identifier { Id = setup.Competition.Id }
    };

    /// <summary>Draws the start order (start numbers in entry order): a segment's start list rows and results are its competitor results, which only the draw creates.</summary>
    internal static async Task DrawAsync(ServiceFactory client, Setup setup)
    {
        // Reads the start list and sends its entries back in the returned order, numbered from 1
        // and all active; two entries get start numbers 1 and 2. The assertion fails the calling
        // test with the hub's error message.
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        var startList = await competitionHub.Invoke<GetStartListResponse>("GetStartList", new GetStartListRequest { SegmentId = setup.Segment.Id });
        var drawn = await competitionHub.Invoke<StartOrderResponse>("SetStartOrder", new SetStartOrderRequest
        {
            SegmentId = setup.Segment.Id,
            StartOrder = startList.Entries.Select((e, i) => new SetStartListCompetitorDto { Id = e.Id, CompetitorId = e.CompetitorId, StartNumber = i + 1, Status = CompetitorStatus.Active }).ToList()
        });
        Assert.False(drawn.HasErrors, drawn.ErrorMessage);
    }

    private static string TextOf(byte[] pdf)
    {
        // PdfPig reads the PDF from the byte array; the document is disposed once the text has
        // been collected.
        using var document = PdfDocument.Open(pdf);
        // Page texts are joined with newlines, so the Assert.Contains checks look for a substring
        // anywhere in the whole document.
        return string.Join("\n", document.GetPages().Select(page => page.Text));
    }

    /// <summary>The rows of a section of the report's CP document.</summary>
    private static DataTable Section(CreatePdfResponse response, string name)
    {
        // DocumentLoader.Load takes a file path, so the CP bytes of the response are first written
        // to a temporary file and read back as UTF-8.
        var file = Path.GetTempFileName();
        File.WriteAllBytes(file, response.CpData);
        return DocumentLoader.Load(file, Encoding.UTF8).GetSection(name);
    }

    /// <summary>The CP document names the config columns in its definition and gives their values below [config].</summary>
    private static Dictionary<string, string> ConfigOf(string cp)
    {
        // Splits on newline and trims a trailing carriage return, so the document reads the same
        // with CRLF or LF line ends.
        var lines = cp.Split('\n').Select(line => line.TrimEnd('\r')).ToList();
        // "config=" is seven characters long, so Substring(7) leaves the semicolon-separated
        // names. Zip pairs each name with the value at the same position on the line after
        // "[config]" and stops at the shorter list. For example, "config=a;b" followed by "y;n"
        // gives a→y and b→n. First() throws if there is no config= line, and ToDictionary throws
        // on a repeated name.
        return lines.First(line => line.StartsWith("config=")).Substring(7).Split(';').Zip(lines[lines.IndexOf("[config]") + 1].Split(';')).ToDictionary(pair => pair.First, pair => pair.Second);
    }

    private static async Task<CompetitionDetailsDto> SaveCompetitionAsync(ServiceFactory client, string name)
    {
        // Saves a competition with a fixed place and dates. ShortName is the first three
        // characters of the name, so the name must have at least three. The returned Detail
        // carries the id the backend assigned.
        var competitions = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        var saved = await competitions.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest
        {
            Setting = new CompetitionDetailsDto { Name = name, ShortName = name.Substring(0, 3), Place = "Oslo", StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 3) }
        });
        return saved.Detail;
    }

    [Fact]
    public async Task A_competition_pdf_shows_the_saved_competition()
    {
        // Only a saved competition is needed; the Schedule report is a competition report and
        // needs no category, segment or draw.
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var competition = await SaveCompetitionAsync(client, "Print Trophy");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());

        var response = await print.Invoke<CreatePdfResponse>("CreatePdfCompetition", new CreatePdfCompetitionRequest
        {
            PrintThat = PrintTable.Schedule,
            CompetitionId = new Identifier { Id = competition.Id }
        });

        Assert.Contains("Print Trophy", TextOf(response.PdfData));
        // The response names the report by its table name in OrisCode.
        Assert.Equal("Schedule", response.OrisCode);
        Assert.EndsWith(".pdf", response.PdfFileName);
    }

    [Fact]
    public async Task A_segment_pdf_shows_the_competition_the_segment_and_its_skaters()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Print Cup");
        // The draw must come before the print, because the start list report takes its rows from
        // the competitor results the draw creates.
        await DrawAsync(client, setup);
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());

        var response = await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.StartList));

        var text = TextOf(response.PdfData);
        Assert.Contains("Print Cup", text);
        Assert.Contains("Short Program", text);
        // BERG and DAHL are the skaters of the CompetitionTests setup; the comparison ignores
        // case, so either spelling of the surname matches.
        Assert.Contains("BERG", text, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("DAHL", text, StringComparison.OrdinalIgnoreCase);
        Assert.EndsWith(".pdf", response.PdfFileName);
    }

    [Fact]
    public async Task After_a_scored_skater_the_judges_details_and_the_segment_results_hold_the_skater_and_the_score()
    {
        await using var backend = await StartWithListToolAsync();
        // Puts a short program with its skaters directly into this backend's data; the ids used
        // below come from RunSegmentTests.
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        // Each of the three judges gives the skater a GOE of 2.
        await RunSegmentTests.MarkFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub()), await BackendProcess.ConnectedAsync(client.GetJudgesInputHub()), "2", "2", "2");
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.ShowScores, SelectionType = StartListSelectionTypes.Competitor });
        // Printing waits until the run reports ShowingScores, so the reports are made from the
        // stored score and not from a run still in progress.
        await RunSegmentTests.StateWhenAsync(runSegment, state => state.Status == RunSegmentStatus.ShowingScores);
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        // No CompetitionId is set here, unlike SegmentRequest; only the segment and the category
        // are named.
        var request = new CreatePdfSegmentRequest { SegmentId = new Identifier { Id = RunSegmentTests.SegmentId }, CategoryId = new Identifier { Id = RunSegmentTests.CategoryId } };

        // The same request object is reused, with PrintThat changed before each awaited call, so
        // each call prints the report chosen just before it.
        request.PrintThat = PrintTable.JudgesDetailsPerSkater;
        var details = await print.Invoke<CreatePdfResponse>("CreatePdfSegment", request);
        request.PrintThat = PrintTable.SegmentResults;
        var results = await print.Invoke<CreatePdfResponse>("CreatePdfSegment", request);

        // 3T: base value 4.20, GOE +2 from each of the three judges (0.84), 5.04 points; three components of 8.00.
        var skater = Assert.Single(Section(details, "dataAthlete").Rows.Cast<DataRow>());
        // The total is the element score plus the factored components: 5.04 + 40.08 = 45.12.
        Assert.Equal(("Anders BERG", "5.04", "40.08", "8.00", "45.12"), ((string)skater["Name"], (string)skater["Tot_Element_Score"], (string)skater["Factored_Tot_Comp_Score"], (string)skater["Unfac_component1"], (string)skater["Tot_Segment_Score"]));
        var element = Assert.Single(Section(details, "dataElements").Rows.Cast<DataRow>());
        // J1 to J3 hold each judge's GOE as entered, and the single row shows only one element was
        // scored.
        Assert.Equal(("3T", "2", "2", "2"), ((string)element["ElementName"], (string)element["J1"], (string)element["J2"], (string)element["J3"]));
        Assert.Equal("0.84", Assert.Single(Section(details, "dataGOE").Rows.Cast<DataRow>())["GOE"]);
        var points = Assert.Single(Section(details, "dataPts").Rows.Cast<DataRow>());
        Assert.Equal(("4.20", "5.04"), ((string)points["BaseValue"], (string)points["Pts"]));
        Assert.Contains("Grade of Execution", TextOf(details.PdfData));
        // Only the skater who has skated is ranked.
        var ranked = Assert.Single(Section(results, "dataAthlete").Rows.Cast<DataRow>());
        Assert.Equal(("1", "Anders BERG", "45.12"), ((string)ranked["Rank"], (string)ranked["Name"], (string)ranked["Tot_Segment_Score"]));
        // The rank and total checked in the CP rows also reach the rendered results PDF.
        Assert.Contains("45.12", TextOf(results.PdfData));
    }

    [Fact]
    public async Task The_entry_lists_of_a_category_and_of_the_competition_hold_the_entered_skaters_and_the_check_list_their_scoreboard_names()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        // The setup enters both skaters, with no draw, since entry lists depend only on the
        // entries.
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Entry Cup");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());

        var byEvent = await print.Invoke<CreatePdfResponse>("CreatePdfCategory", new CreatePdfCategoryRequest
        {
            PrintThat = PrintTable.EntryListByEvent,
            CategoryId = new Identifier { Id = setup.Category.Id },
            CompetitionId = new Identifier { Id = setup.Competition.Id }
        });
        var all = await print.Invoke<CreatePdfResponse>("CreatePdfCompetition", new CreatePdfCompetitionRequest
        {
            PrintThat = PrintTable.EntriesAll,
            CompetitionId = new Identifier { Id = setup.Competition.Id }
        });

        // The category list and the competition-wide list must both name the competition and both
        // skaters.
        foreach (var text in new[] { TextOf(byEvent.PdfData), TextOf(all.PdfData) })
        {
            Assert.Contains("Entry Cup", text);
            Assert.Contains("Anders BERG", text);
            Assert.Contains("Carl DAHL", text);
        }
        // The entry check list's scoreboard names are the scoreboard's generated long, medium and short names.
        var checkList = await print.Invoke<CreatePdfResponse>("CreatePdfCompetition", new CreatePdfCompetitionRequest { PrintThat = PrintTable.C017, CompetitionId = new Identifier { Id = setup.Competition.Id } });
        // Picks Berg's row by its WNAme column. Single throws if no row, or more than one, has
        // that value.
        var berg = Section(checkList, "dataNames").Rows.Cast<DataRow>().Single(row => (string)row["WNAme"] == "Berg");
        Assert.Equal(("Anders BERG", "BERG A.", "BERG A."), ((string)berg["SCBName1"], (string)berg["SCBName2"], (string)berg["SCBName3"]));
    }

    [Fact]
    public async Task The_personal_best_list_ranks_by_personal_best_and_the_season_best_list_by_season_best()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Best Cup");
        var statistics = await BackendProcess.ConnectedAsync(client.GetStatisticHub());
        // First gets PB 200 and SB 150, Second gets PB 180 and SB 190. The short program bests are
        // the same for both, so only the totals can decide the order.
        foreach (var (person, personalBest, seasonBest) in new[] { (setup.First, 200m, 150m), (setup.Second, 180m, 190m) })
            await statistics.Invoke<ServiceContracts.Athletes.Statistic.GetStatisticResponse>("SaveStatistic", new ServiceContracts.Athletes.Statistic.SaveStatisticRequest
            {
                CompetitorType = ServiceContracts.Athletes.CompetitorType.Person,
                Identifier = person.Id,
                Statistic = new ServiceContracts.Athletes.Statistic.StatisticDto { PersonalBestTotal = personalBest, PersonalBestShort = 70, SeasonBestTotal = seasonBest, SeasonBestShort = 60 }
            });
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        // Prints a category report and returns the Name column of its dataAthlete rows in document
        // order.
        async Task<string[]> NamesInOrderAsync(PrintTable printTable) => Section(await print.Invoke<CreatePdfResponse>("CreatePdfCategory", new CreatePdfCategoryRequest
        {
            PrintThat = printTable,
            CategoryId = new Identifier { Id = setup.Category.Id },
            CompetitionId = new Identifier { Id = setup.Competition.Id }
        }), "dataAthlete").Rows.Cast<DataRow>().Select(row => (string)row["Name"]).ToArray();

        // By personal best, 200 ranks above 180, so BERG comes first.
        Assert.Equal(["Anders BERG", "Carl DAHL"], await NamesInOrderAsync(PrintTable.PersonalBest));
        // By season best, 190 ranks above 150, so DAHL comes first.
        Assert.Equal(["Carl DAHL", "Anders BERG"], await NamesInOrderAsync(PrintTable.SeasonBest));
    }

    [Fact]
    public async Task In_the_federation_mode_with_feature_d_a_segment_pdf_takes_one_athlete_per_page_and_no_versioned_copy()
    {
        // Federation mode with FeatureD granted.
        await using var backend = await StartWithListToolAsync(BackendProcess.Grant(UserMode.Federation, PermissionForFeature.FeatureD));
        var client = backend.CreateClient();
        // The last six characters of the database name make the competition name differ from one
        // backend to the next.
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Fed" + backend.DatabaseName[^6..]);
        await DrawAsync(client, setup);
        // SetPdfHeaderFooterSettings takes the competition's settings id, so it is read straight
        // from the database. Trim drops the line end of the query output, and int.Parse throws if
        // no row came back.
        var settingId = int.Parse(BackendProcess.MariaDb($"SELECT Setting_Id FROM `{backend.DatabaseName}`.Competition WHERE Id = {setup.Competition.Id}").Trim());
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        // Turns on the header, the footer and one athlete per page for this competition's
        // settings.
        await print.Invoke<Response>("SetPdfHeaderFooterSettings", new SetPdfHeaderFooterSettingsRequest { CompetitionSettingsId = settingId, PdfUseHeader = true, PdfUseFooter = true, OneAthletePerPage = true });

        var response = await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.OfficialStartLists));

        Assert.Contains("DAHL", TextOf(response.PdfData), StringComparison.OrdinalIgnoreCase);
        // Reads the output folder back from the settings file and expects exactly one .cpjson file
        // in it.
        var cp = File.ReadAllText(Directory.EnumerateFiles(JsonNode.Parse(File.ReadAllText(backend.SettingsFile))!["ListToolOutputPath"]!.GetValue<string>(), "*.cpjson").Single());
        // The setting saved above reaches the CP document as the config value "y".
        Assert.Equal("y", ConfigOf(cp)["yn_OneAthletePerPage"]);
        // The PDF is looked for in any folder below Export/<short name>/PDF.
        var pdfs = Path.Combine(BackendProcess.AppDirectory, "Export", setup.Competition.ShortName, "PDF");
        Assert.Contains(Directory.EnumerateFiles(pdfs, "*.pdf", SearchOption.AllDirectories), file => Path.GetFileName(file) == response.PdfFileName);
        // No folder named Version may exist anywhere below that PDF folder.
        Assert.DoesNotContain(Directory.EnumerateDirectories(pdfs, "*", SearchOption.AllDirectories), folder => Path.GetFileName(folder) == "Version");
    }

    [Fact]
    public async Task In_the_basic_mode_with_the_judges_sheet_licences_a_category_with_several_athletes_per_page_takes_their_layouts()
    {
        // Basic mode with the several-athletes-per-judges-page, lanrotro and multiple protocol
        // permissions granted.
        await using var backend = await StartWithListToolAsync(BackendProcess.Grant(UserMode.Basic, PermissionForFeature.MultipleAthletesPerJudgesPage, PermissionForFeature.LanrotroFeatures, PermissionForFeature.PrintingScoreJudgesProtocolMultiple));
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Judges Cup");
        await DrawAsync(client, setup);
        // Sets the category's several-athletes flag directly in the database after the draw, since
        // no hub call in these tests sets it.
        BackendProcess.MariaDb($"UPDATE `{backend.DatabaseName}`.Category SET MultipleAthletesPerJudgesPage = 1 WHERE Id = {setup.Category.Id}");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        var output = JsonNode.Parse(File.ReadAllText(backend.SettingsFile))!["ListToolOutputPath"]!.GetValue<string>();
        // Prints one segment report and returns the .cpjson text. Each call reads the folder right
        // after its own awaited print, and Single requires exactly one file there.
        async Task<string> CpOfAsync(PrintTable printTable)
        {
            await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, printTable));
            return File.ReadAllText(Directory.EnumerateFiles(output, "*.cpjson").Single());
        }

        // The three prints run one after another, so each returned text belongs to the report
        // printed just before it.
        var single = await CpOfAsync(PrintTable.ProtokollSingleJudgeMale);
        var all = await CpOfAsync(PrintTable.JudgesSheetsForSingleJudgeAllOneWithLineups);
        var multiple = await CpOfAsync(PrintTable._54_Mehrfach_Protokolle_Wertung);

        // The single-judge protocol uses the one-skater layout; the all-judges sheet uses the
        // plain layout.
        Assert.Contains("JL_SingleJudge_all_lanrotro_1_skater.fmt", single);
        Assert.Contains("JL_SingleJudge_all_lanrotro.fmt", all);
        // The several-protocols code is printed as the protocol of the judges' sheets.
        Assert.Contains(";_55_Protokoll_fur_Feldrichterblatter;", multiple);
        // In Basic mode, the UserMode config value written to the CP document is "n".
        Assert.Equal("n", ConfigOf(single)["UserMode"]);
    }

    [Fact]
    public async Task With_the_officials_assessment_licences_its_reports_list_the_officials_and_the_deviations()
    {
        // UserMode.NotAllowed, with only the officials assessment, deviation and extended template
        // permissions granted.
        await using var backend = await StartWithListToolAsync(BackendProcess.Grant(UserMode.NotAllowed, PermissionForFeature.Oac, PermissionForFeature.ArbiterDeviation, PermissionForFeature.ExtendedCustomTemplates));
        RunSegmentTests.SeedShortProgram(backend);
        var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        // Judges 1 and 2 give a GOE of 3, and judge 3 gives -3.
        await RunSegmentTests.MarkFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub()), await BackendProcess.ConnectedAsync(client.GetJudgesInputHub()), "3", "3", "-3");
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.ShowScores, SelectionType = StartListSelectionTypes.Competitor });
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        var output = JsonNode.Parse(File.ReadAllText(backend.SettingsFile))!["ListToolOutputPath"]!.GetValue<string>();
        var request = new CreatePdfSegmentRequest { SegmentId = new Identifier { Id = RunSegmentTests.SegmentId }, CategoryId = new Identifier { Id = RunSegmentTests.CategoryId }, CompetitionId = new Identifier { Id = 900111 } };
        // Like the helper in the previous test, but this one mutates the shared request's
        // PrintThat before each print.
        async Task<string> CpOfAsync(PrintTable printTable)
        {
            request.PrintThat = printTable;
            await print.Invoke<CreatePdfResponse>("CreatePdfSegment", request);
            return File.ReadAllText(Directory.EnumerateFiles(output, "*.cpjson").Single());
        }

        var officials = await CpOfAsync(PrintTable.OAC);
        var elements = await CpOfAsync(PrintTable.html010);
        var components = await CpOfAsync(PrintTable.DataProgramComponentScore);

        // The officials report lists the judge's role and name in one row.
        Assert.Contains(";Judge;;;;Ms. Joe THREE;", officials);
        // Judge 3 (column J3, then its flag) graded the 3T 2.67 below the panel: a flagged negative deviation.
        Assert.Contains(elements.Split('\n'), line => line.StartsWith("; (-);;900451;") && line.Contains(";n;0.00;n;2.67;y;"));
        // The components report has a line for the same row id that names the Skating Skills
        // component.
        Assert.Contains(components.Split('\n'), line => line.StartsWith("900451;") && line.Contains("Skating Skills"));
    }

    [Fact]
    public async Task The_result_book_binds_the_reports_of_the_competition()
    {
        await using var backend = await StartWithListToolAsync();
        var client = backend.CreateClient();
        var setup = await CompetitionTests.CreateCompetitionAsync(client, "Book Cup");
        var print = await BackendProcess.ConnectedAsync(client.GetPrintHub());
        // The two segment reports are printed first, so the result book has reports to bind.
        await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.GroupProtocols));
        await print.Invoke<CreatePdfResponse>("CreatePdfSegment", SegmentRequest(setup, PrintTable.KrippScoreList));

        // The book is addressed by the competition id, passed as CompetitionEventId.
        var created = await print.Invoke<Response>("CreateResultBook", new CreateResultBookRequest { CompetitionEventId = new Identifier { Id = setup.Competition.Id } });

        Assert.False(created.HasErrors, created.ErrorMessage);
        // CreateResultBook only writes Resultbook.xml under Export/<short name>/PDF; the test then
        // binds it into a PDF itself.
        var resultBookXml = Path.Combine(BackendProcess.AppDirectory, "Export", setup.Competition.ShortName, "PDF", "Resultbook.xml");
        Assert.True(File.Exists(resultBookXml), resultBookXml + " was not written.");
        var book = Path.ChangeExtension(resultBookXml, ".pdf");
        // Runs the list tool with /BOOK naming the XML and /PDF naming the target. Process.Start
        // can return null, hence the null-forgiving operator.
        using (var binder = Process.Start(ListTool, new[] { "/BOOK:" + resultBookXml, "/PDF:" + book })!)
        {
            await binder.WaitForExitAsync();
            // Exit code 0 is the only success check before reading the bound PDF.
            Assert.Equal(0, binder.ExitCode);
        }
        var text = TextOf(await File.ReadAllBytesAsync(book));
        Assert.Contains("Book Cup", text);
        // The bound book's text must contain both report names as well as the competition name.
        Assert.Contains("GroupProtocols", text);
        Assert.Contains("KrippScoreList", text);
    }

    [Fact]
    public async Task Output_groups_are_saved_and_read_back()
    {
        // Uses the shared backend, so Assert.Single below requires that no other test has saved an
        // output group there.
        var print = await BackendProcess.ConnectedAsync(_fixture.Client.GetPrintHub());
        // Two outputs with sort orders 1 and 2, differing in mode, copies and Distribute.
        var outputs = new List<OutputInGroupDto>
        {
            new() { OutputId = PrintTable.Schedule, Mode = OutputMode.Pdf, NumberOfCopies = 2, SortOrder = 1 },
            new() { OutputId = PrintTable.EntryListByEvent, Mode = OutputMode.Print, NumberOfCopies = 1, SortOrder = 2, Distribute = true }
        };

        var saved = await print.Invoke<Response>("SaveOutputGroups", new SaveOutputGroupsRequest { OutputGroups = new List<OutputGroupDto> { new() { Name = "Morning", Outputs = outputs } } });
        var group = Assert.Single((await print.Invoke<GetOutputGroupsResponse>("GetOutputGroups", new GetOutputGroupsRequest())).OutputGroups);
        var byId = await print.Invoke<GetOutputGroupByIdResponse>("GetOutputGroupById", new GetOutputGroupByIdRequest { GroupId = group.Id });

        Assert.False(saved.HasErrors, saved.ErrorMessage);
        Assert.Equal("Morning", byId.OutputGroup.Name);
        // Compares the outputs in SortOrder order on id, mode, copies and Distribute. SortOrder
        // itself and the generated ids are not compared.
        Assert.Equal(outputs.Select(o => (o.OutputId, o.Mode, o.NumberOfCopies, o.Distribute)),
            byId.OutputGroup.Outputs.OrderBy(o => o.SortOrder).Select(o => (o.OutputId, o.Mode, o.NumberOfCopies, o.Distribute)));
    }

    [Fact]
    public async Task Without_a_list_tool_output_folder_no_pdf_is_made()
    {
        // The shared backend's settings name no list tool output folder.
        var competition = await SaveCompetitionAsync(_fixture.Client, "Folder Cup");
        var print = await BackendProcess.ConnectedAsync(_fixture.Client.GetPrintHub());

        // The failure arrives as a HubException thrown by Invoke, not as an error response, and
        // its message carries the backend's text.
        var error = await Assert.ThrowsAsync<HubException>(() => print.Invoke<CreatePdfResponse>("CreatePdfCompetition", new CreatePdfCompetitionRequest
        {
            PrintThat = PrintTable.Schedule,
            CompetitionId = new Identifier { Id = competition.Id }
        }));

        Assert.Contains("Path for MelbeVexReport.cp was wrong or not exist", error.Message);
    }
}
