/*
 * Exercises the scale of values behind SettingsHub: importing it from the XML element list,
 * uploading it as a rules PDF, the values stored for each element, and their use in scoring and
 * planned elements. The XML tests start their own backends seeded with RunSegmentTests' short
 * program, so imported elements can be scored by the technical panel and judges hubs. The PDF
 * tests post to the shared fixture's "/pdf/upload" endpoint over plain HTTP and read the stored
 * elements back through GetElements. RulesPdf builds those uploads with PdfSharp, drawing each
 * given line as one text row on a page.
 */
using Backend.Tests.RunSegment;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.Settings;
using Xunit;

namespace Backend.Tests.Settings;

/// <summary>
/// The scale of values of MelbeVex.Settings' SettingsHub: imported from the XML element list or
/// uploaded as the rules PDF, stored with base values and grade-of-execution steps, and used in
/// scoring.
/// </summary>
[Collection("Backend")]
public class ScaleOfValuesTests
{
    /// <summary>Minus steps are written negative, as in the element list; CCoSp4 and FCCoSp4 have equal steps.</summary>
    private const string ScaleOfValuesXml = """
        <ISUCalcFS elm_version="2627"><Element_List>
        <Element ELM_GROUP="S" ELM_SNAME="4T" ELM_SORT="4T" ELM_VAL4="9.50" ELM_VAL5="0.95" ELM_VAL6="1.90" ELM_VAL7="2.85" ELM_VAL10="3.80" ELM_VAL11="4.75" ELM_VAL3="-0.95" ELM_VAL2="-1.90" ELM_VAL1="-2.85" ELM_VAL9="-3.80" ELM_VAL8="-4.75" />
        <Element ELM_GROUP="S" ELM_SNAME="CCoSp4" ELM_SORT="CCoSp4" ELM_VAL4="3.50" ELM_VAL5="0.35" ELM_VAL6="0.70" ELM_VAL7="1.05" ELM_VAL10="1.40" ELM_VAL11="1.75" ELM_VAL3="-0.35" ELM_VAL2="-0.70" ELM_VAL1="-1.05" ELM_VAL9="-1.40" ELM_VAL8="-1.75" />
        <Element ELM_GROUP="S" ELM_SNAME="FCCoSp4" ELM_SORT="FCCoSp4" ELM_VAL4="3.50" ELM_VAL5="0.35" ELM_VAL6="0.70" ELM_VAL7="1.05" ELM_VAL10="1.40" ELM_VAL11="1.75" ELM_VAL3="-0.35" ELM_VAL2="-0.70" ELM_VAL1="-1.05" ELM_VAL9="-1.40" ELM_VAL8="-1.75" />
        </Element_List></ISUCalcFS>
        """;

    /// <summary>
    /// The shared collection backend, used only by the PDF upload tests.
    /// </summary>
    private readonly BackendFixture _fixture;

    public ScaleOfValuesTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>One line of text for each line, as the rules PDF's table rows read; a "\f" line starts a new page.</summary>
    private static byte[] RulesPdf(params string[] lines)
    {
        // ??= sets PdfSharp's global font resolver only once, since it is shared by every document
        // drawn in the process.
        GlobalFontSettings.FontResolver ??= new ListTool.SystemFontResolver();
        using var document = new PdfDocument();
        var font = new XFont("DejaVu Sans", 10);
        // Lines are joined with "\n" and split on "\n\f\n", so a lone "\f" entry separates pages:
        // ("a", "\f", "b") becomes "a\n\f\nb", giving pages "a" and "b".
        foreach (var page in string.Join("\n", lines).Split("\n\f\n"))
        {
            using var graphics = XGraphics.FromPdfPage(document.AddPage());
            var pageLines = page.Split('\n');
            // Each row is drawn at x 40, starting at y 60 and 20 points below the previous one.
            for (var i = 0; i < pageLines.Length; i++)
                graphics.DrawString(pageLines[i], font, XBrushes.Black, 40, 60 + 20 * i);
        }
        using var pdf = new MemoryStream();
        // Saved to memory and returned as bytes, ready to post as the request body.
        document.Save(pdf);
        return pdf.ToArray();
    }

    [Fact]
    public async Task A_scale_of_values_imported_from_xml_is_stored_again_on_reimport_and_scores_an_element()
    {
        await using var backend = await BackendProcess.StartAsync();
        // Seeds the short program that SelectSegmentAndFirstSkaterAsync picks below.
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var settings = await BackendProcess.ConnectedAsync(client.GetSettingsHub());
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        var panel = await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub());
        var judges = await BackendProcess.ConnectedAsync(client.GetJudgesInputHub());

        var imported = await settings.Invoke<ImportScaleOfValuesResponse>("ImportScaleOfValuesFromXml", new ImportFromXmlRequest { ImportXml = ScaleOfValuesXml });
        // Importing the same XML a second time must update the three elements rather than add
        // duplicates.
        var reimported = await settings.Invoke<ImportScaleOfValuesResponse>("ImportScaleOfValuesFromXml", new ImportFromXmlRequest { ImportXml = ScaleOfValuesXml });
        var stored = (await settings.Invoke<GetElementsResponse>("GetElements", new GetElementsRequest { Group = ElementGroupDto.Singles })).Elements;
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        // The technical panel calls 4T as the first element, then saves, verifies and confirms it,
        // so the judges can grade it.
        await panel.Invoke<Response>("Element", new ServiceContracts.TechnicalPanel.ElementRequest { Index = 0, ElementName = "4T" });
        await panel.Invoke<Response>("SaveAndVerify", new ScoringDoneRequest());
        await panel.Invoke<Response>("Confirm", new ServiceContracts.TechnicalPanel.ConfirmationRequest { Confirmed = true });
        foreach (var judge in new[] { 1, 2, 3 })
            await judges.Invoke<Response>("GoeJudgement", new ServiceContracts.Judges.GoeJudgementRequest { JudgeIndex = judge, ElementIndex = 0, GradeOfExecution = "2" });
        var details = await runSegment.Invoke<GetDetailedPerformanceResponse>("GetDetailedPerformance", new Request());

        Assert.Equal((3, 0), (imported.Added, imported.Updated));
        Assert.Equal((0, 3), (reimported.Added, reimported.Updated));
        var quad = stored.Single(element => element.Abbreviation == "4T");
        // Steps are taken from the attributes and stored as positive magnitudes: ELM_VAL5 0.95
        // gives GoePlusOne, ELM_VAL11 4.75 gives GoePlusFive, ELM_VAL3 -0.95 gives GoeMinusOne
        // 0.95 and ELM_VAL8 -4.75 gives GoeMinusFive 4.75.
        Assert.Equal((9.50m, 0.95m, 4.75m, 0.95m, 4.75m), (quad.BaseValue, quad.GoePlusOne, quad.GoePlusFive, quad.GoeMinusOne, quad.GoeMinusFive));
        var spin = stored.Single(element => element.Abbreviation == "FCCoSp4");
        // ELM_VAL7 1.05 and ELM_VAL1 -1.05 give both plus and minus three as 1.05; FCCoSp4 carries
        // the same steps as CCoSp4.
        Assert.Equal((3.50m, 1.05m, 1.05m), (spin.BaseValue, spin.GoePlusThree, spin.GoeMinusThree));
        var element = Assert.Single(details.ElementDetails);
        // 4T: 9.50 and GOE +2 of all three judges (1.90).
        Assert.Equal(("4T", 9.50m, 11.40m), (element.Abbreviation, element.BaseValue, element.ScoresOfPanel));
    }

    [Fact]
    public async Task Planned_pairs_and_synchronized_elements_get_the_long_names_of_their_disciplines()
    {
        await using var backend = await BackendProcess.StartAsync();
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var settings = await BackendProcess.ConnectedAsync(client.GetSettingsHub());
        // One pairs (P) and one synchronized (U) element, each with only a base value.
        await settings.Invoke<ImportScaleOfValuesResponse>("ImportScaleOfValuesFromXml", new ImportFromXmlRequest { ImportXml = """
            <ISUCalcFS elm_version="2627"><Element_List><Element ELM_GROUP="P" ELM_SNAME="3LzTh" ELM_SORT="3LzTh" ELM_VAL4="6.00" /><Element ELM_GROUP="U" ELM_SNAME="NHE3" ELM_SORT="NHE3" ELM_VAL4="4.00" /></Element_List></ISUCalcFS>
            """ });
        // Selecting a segment reads the imported elements into the element cache.
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await runSegment.Invoke<Response>("SelectSegment", new ServiceContracts.RunPerformance.SelectSegmentRequest { SegmentId = RunSegmentTests.SegmentId });
        // A new person to whom the planned elements are attached.
        var person = await Competition.CompetitionTests.SavePersonAsync(await BackendProcess.ConnectedAsync(client.GetPeopleHub()), "Eva", "Lund", PersonGender.Female);
        var details = await BackendProcess.ConnectedAsync(client.GetPerformanceDetailsHub());

        // Each planned element names its group, and the response fills in each element's LongName
        // for its group, which the assertions below check.
        var saved = await details.Invoke<ServiceContracts.Athletes.PerformanceDetails.GetPerformanceDetailsResponse>("SavePlannedElements", new ServiceContracts.Athletes.PerformanceDetails.SavePerformanceDetailsRequest
        {
            CompetitorType = CompetitorType.Person, Identifier = person.Id, GroupShort = ElementGroupDto.Pairs, GroupFree = ElementGroupDto.SynchronizedSkatingShortProgram, GroupMusic = MusicGroupDto.None,
            PlannedElementsShort = [new() { UnitName = "3LzTh", ElementGroup = ElementGroupDto.Pairs }], PlannedElementsFree = [new() { UnitName = "NHE3", ElementGroup = ElementGroupDto.SynchronizedSkatingShortProgram }]
        });

        Assert.Equal("Throw Triple Lutz", Assert.Single(saved.PlannedElementsShort).LongName);
        Assert.Equal("No Hold Element 3", Assert.Single(saved.PlannedElementsFree).LongName);
    }

    [Fact]
    public async Task A_scale_of_values_uploaded_as_pdf_keeps_the_steps_of_each_variant()
    {
        // A section heading row, then rows of an abbreviation and nine numbers; the fourth number
        // is the base value (10.3 for 4T), and the variants asserted below, 4T< and 3Lze<, carry
        // 8.0 and 3.8 from later columns.
        var pdf = RulesPdf("SINGLE AND PAIR SKATING", "4T 3.1 2.1 1.0 10.3 8.0 8.0 -1.0 -2.1 -3.1", "3Lz 1.8 1.2 0.6 5.9 4.7 3.8 -0.6 -1.2 -1.8");
        using var http = new HttpClient();

        // The raw PDF bytes are the whole request body.
        var upload = await http.PostAsync(_fixture.Backend.BaseUrl + "/pdf/upload", new ByteArrayContent(pdf));
        var settings = await BackendProcess.ConnectedAsync(_fixture.Client.GetSettingsHub());
        var stored = (await settings.Invoke<GetElementsResponse>("GetElements", new GetElementsRequest())).Elements;

        Assert.True(upload.IsSuccessStatusCode, await upload.Content.ReadAsStringAsync());
        // From 2025/26 on the steps are 10 % of each element's own base value.
        var quad = stored.Single(element => element.Abbreviation == "4T");
        // The stored steps come from the base value, not from the printed 1.0: 10 % of 10.3 gives
        // 1.03 per step, and minus five is 5 × 1.03 = 5.15.
        Assert.Equal((10.3m, 1.03m, 5.15m), (quad.BaseValue, quad.GoePlusOne, quad.GoeMinusFive));
        var underRotated = stored.Single(element => element.Abbreviation == "4T<");
        // 10 % of 8.0 gives 0.80, so minus five is 4.00.
        Assert.Equal((8.0m, 0.80m, 4.00m), (underRotated.BaseValue, underRotated.GoePlusOne, underRotated.GoeMinusFive));
        var edge = stored.Single(element => element.Abbreviation == "3Lze<");
        // 10 % of 3.8 gives 0.38.
        Assert.Equal((3.8m, 0.38m), (edge.BaseValue, edge.GoePlusOne));
    }

    [Fact]
    public async Task A_scale_of_values_pdf_with_a_cover_page_is_read_as_singles_and_pairs()
    {
        // The "\f" entry puts the cover text on page 1 and the section heading and 3A row on page
        // 2.
        var pdf = RulesPdf("ISU COMMUNICATION", "\f", "SINGLE AND PAIR SKATING", "3A 2.4 1.6 0.8 8.0 6.4 6.4 -0.8 -1.6 -2.4");
        using var http = new HttpClient();

        var upload = await http.PostAsync(_fixture.Backend.BaseUrl + "/pdf/upload", new ByteArrayContent(pdf));
        var settings = await BackendProcess.ConnectedAsync(_fixture.Client.GetSettingsHub());
        var stored = (await settings.Invoke<GetElementsResponse>("GetElements", new GetElementsRequest())).Elements;

        Assert.True(upload.IsSuccessStatusCode, await upload.Content.ReadAsStringAsync());
        // 3A's fourth number, 8.0, is stored as its base value even though the heading is not on
        // the first page.
        Assert.Equal(8.0m, stored.Single(element => element.Abbreviation == "3A").BaseValue);
    }
}
