/*
 * Checks the backend's club store over its hub: saving a club and finding it by short name,
 * importing clubs from XML and exporting them in the same attribute layout, and keeping the PDF
 * club and nation switches for each competition.
 */
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Settings;

/// <summary>
/// The clubs of MelbeVex.Settings' ClubHub: stored by short name, imported from and exported to
/// XML, and the club and nation switches of a competition's PDFs.
/// </summary>
[Collection("Backend")]
public class ClubTests
{
    /// <summary>
    /// The fixture's backend is shared with the other "Backend" collection classes, so each test
    /// uses short names that no other test saves.
    /// </summary>
    private readonly BackendFixture _fixture;

    public ClubTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Clubs() => BackendProcess.ConnectedAsync(_fixture.Client.GetClubHub());

    [Fact]
    public async Task A_saved_club_is_found_by_its_short_name()
    {
        var clubs = await Clubs();

        await clubs.Invoke<SaveClubResponse>("SaveClub", new SaveClubRequest { Club = new ClubDto { ShortName = "SCB", Name = "Skating Club Bern", Name2 = "SC Bern" } });
        // The lookup is by short name only, and Single fails if a second club with "SCB" exists.
        var found = await clubs.Invoke<GetClubsResponse>("GetClubs", new GetClubsRequest { ShortName = "SCB" });

        var club = Assert.Single(found.Clubs);
        Assert.Equal(("Skating Club Bern", "SC Bern"), (club.Name, club.Name2));
    }

    [Fact]
    public async Task Imported_clubs_are_stored_and_exported_in_the_same_layout()
    {
        var clubs = await Clubs();
        const string xml = "<Clubs><Club CLUB_NAME=\"Eisclub Zug\" CLUB_NAME2=\"EC Zug\" CLUB_SHORT_NAME=\"EZG\" /></Clubs>";

        await clubs.Invoke<Response>("ImportClubs", new ImportClubsRequest { ImportXml = xml });
        var stored = (await clubs.Invoke<GetClubsResponse>("GetClubs", new GetClubsRequest { ShortName = "EZG" })).Clubs;
        // The stored clubs, as read back, are what get exported. The expected attribute text shows
        // that export writes the same attribute names and order that import reads.
        var exported = await clubs.Invoke<ExportClubsResponse>("ExportClubs", new ExportClubsRequest { Clubs = stored });

        Assert.Contains("CLUB_NAME=\"Eisclub Zug\" CLUB_NAME2=\"EC Zug\" CLUB_SHORT_NAME=\"EZG\"", exported.ImportXml);
    }

    [Fact]
    public async Task The_club_and_nation_switches_are_stored_with_the_competition_settings()
    {
        var competitions = await BackendProcess.ConnectedAsync(_fixture.Client.GetCompetitionOnlyHub());
        // The competition is created only to get an Id to which the club settings can belong.
        var saved = await competitions.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Club Cup", ShortName = "CC", Place = "Bern", StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 2) } });
        var clubs = await Clubs();

        // The two switches get different values, so the tuple assert would also catch them being
        // stored or returned swapped.
        await clubs.Invoke<ClubSettingsResponse>("SaveClubSettings", new SetClubSettingsRequest { CompetitionId = saved.Detail.Id, PdfShowClub = true, PdfShowNation = false });
        var settings = await clubs.Invoke<ClubSettingsResponse>("GetClubSettings", new GetClubSettingsRequest { CompetitionId = saved.Detail.Id });

        Assert.Equal((true, false), (settings.PdfShowClub, settings.PdfShowNation));
    }
}
