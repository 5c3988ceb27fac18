/*
 * Tests the people hub's XML imports, performance details, accreditations, university names and
 * the import of segment files in the older system's XML format. The Sql helper reads and writes
 * the fixture's database directly, so tests can check stored rows that no hub call returns and can
 * set up fields the hubs do not expose. ImportSkaterAsync saves a current competition and imports
 * one person, then finds that person's id by last name, so every test must use a last name of its
 * own.
 */
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.PerformanceDetails;
using ServiceContracts.Athletes.UniversityFields;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Competition;

/// <summary>
/// People (MelbeVex.People) and the older system's import (MelbeVex.IsuCalcFsLegacy): the XML files
/// are made here.
/// </summary>
[Collection("Backend")]
public class PeopleTests
{
    private readonly BackendFixture _fixture;

    public PeopleTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    /// <summary>
    /// Each query is prefixed with USE on the fixture's database and the output is trimmed.
    /// Multi-column rows come back separated by tabs, as the assertion on the imported skater
    /// shows.
    /// </summary>
    private string Sql(string sql) => BackendProcess.MariaDb($"USE `{_fixture.Backend.DatabaseName}`; {sql}").Trim();

    /// <summary>Imports one skater from an athlete list of the older system and returns the stored person's id.</summary>
    private async Task<int> ImportSkaterAsync(string firstName, string lastName)
    {
        var competitionOnly = await Hub(c => c.GetCompetitionOnlyHub());
        // Every call saves another competition marked IsCurrent before the import.
        await competitionOnly.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Import Cup", ShortName = "IC", IsCurrent = true, StartDate = new DateTime(2026, 4, 1), EndDate = new DateTime(2026, 4, 2) } });
        var people = await Hub(c => c.GetPeopleHub());
        // The first name fills PCT_GNAME and the last name fills PCT_FNAME. The birth date
        // "20040131" is stored as 2004-01-31.
        var xml = $"""
            <ISUCalcFS>
              <Athlete_List>
                <Person PCT_GNAME="{firstName}" PCT_FNAME="{lastName}" PCT_NAT="NOR" PCT_GENDER="M" PCT_BDAY="20040131" />
              </Athlete_List>
            </ISUCalcFS>
            """;

        var response = await people.Invoke<Response>("ImportFromXml", new ImportFromXmlRequest { ImportXml = xml, ImportInformation = ImportInformation.PersonCompetitor });

        Assert.False(response.HasErrors, response.ErrorMessage);
        // int.Parse needs exactly one id in the query output, so the last name must match only the
        // person just imported.
        return int.Parse(Sql($"SELECT Id FROM Person WHERE LastName = '{lastName}'"));
    }

    [Fact]
    public async Task A_skater_of_an_imported_athlete_list_is_stored()
    {
        var personId = await ImportSkaterAsync("Eirik", "Fjeld");

        // FirstName, the date part of BirthDate and Nation_Id come back as one tab-separated line.
        Assert.Equal("Eirik\t2004-01-31\tNOR", Sql($"SELECT FirstName, DATE(BirthDate), Nation_Id FROM Person WHERE Id = {personId}"));
    }

    [Fact]
    public async Task A_segment_file_of_the_older_system_updates_the_stored_skater()
    {
        var personId = await ImportSkaterAsync("Geir", "Holm");
        var details = await Hub(c => c.GetPerformanceDetailsHub());
        // Saving (empty) planned elements gives the person the single competitor the import looks for.
        await details.Invoke<GetPerformanceDetailsResponse>("SavePlannedElements", new SavePerformanceDetailsRequest
        {
            CompetitorType = CompetitorType.Person, Identifier = personId, GroupShort = ElementGroupDto.Singles, GroupFree = ElementGroupDto.Singles, GroupMusic = MusicGroupDto.None,
            PlannedElementsShort = new List<PlannedElement>(), PlannedElementsFree = new List<PlannedElement>()
        });
        // The federation id is written directly to the database because the segment file
        // identifies the person through PCT_FEDID.
        Sql($"UPDATE Person SET FederationId = 'NOR-4711' WHERE Id = {personId}");
        var legacy = await Hub(c => c.GetIsuCalcFsLegacyHub());
        // PEL_1 attributes become short program elements and PEL_2 attributes become free program
        // elements, in attribute order, as the asserts below check.
        var xml = """
            <ISUCalcFS>
              <Category CAT_TYPE="S" CAT_GENDER="M">
                <Segments_List>
                  <Segment>
                    <Participants_List>
                      <Participant>
                        <Person_Couple_Team PCT_TYPE="PER" PCT_FEDID="NOR-4711" PCT_COANAM="Coach Ivarsen" PCT_SPMNAM="Short Music" PCT_FSMNAM="Free Music" />
                        <PlannedElements PEL_1NAE01="3A" PEL_1NAE02="4T+3T" PEL_2NAE01="4S" />
                      </Participant>
                    </Participants_List>
                  </Segment>
                </Segments_List>
              </Category>
            </ISUCalcFS>
            """;

        var response = await legacy.Invoke<Response>("ImportFromIsuCalcFs", new ImportFromXmlRequest { ImportXml = xml });

        Assert.False(response.HasErrors, response.ErrorMessage);
        // Exactly one competitor row must take the coach string, and the same text must be copied
        // into CoachesStringTv.
        Assert.Equal("1", Sql("SELECT COUNT(*) FROM Competitor WHERE CoachesString = 'Coach Ivarsen'"));
        Assert.Equal("Coach Ivarsen", Sql("SELECT CoachesStringTv FROM Competitor WHERE CoachesString = 'Coach Ivarsen'"));
        var planned = await details.Invoke<GetPerformanceDetailsResponse>("GetPlannedElements", new GetPerformanceDetailsRequest
        {
            CompetitorType = CompetitorType.Person, Identifier = personId, GroupShort = ElementGroupDto.Singles, GroupFree = ElementGroupDto.Singles, GroupMusic = MusicGroupDto.None
        });
        // Order matters: the short program's elements must come back as 3A and then 4T+3T.
        Assert.Equal(new[] { "3A", "4T+3T" }, planned.PlannedElementsShort.Select(e => e.UnitName));
        Assert.Equal("4S", Assert.Single(planned.PlannedElementsFree).UnitName);
    }

    [Fact]
    public async Task Accreditations_of_a_skater_are_saved_and_read_back()
    {
        // Reuses the competition setup; setup.First.Id is a person id, passed as CompetitorId with
        // Type Person.
        var setup = await CompetitionTests.CreateCompetitionAsync(_fixture.Client, "Accreditation Cup");
        var hub = await Hub(c => c.GetAccreditationHub());

        await hub.Invoke<Response>("SaveAccreditations", new SaveAccreditationsRequest
        {
            CompetitorId = setup.First.Id, Type = CompetitorType.Person,
            Accreditations = new List<AccreditationDto> { new() { AccreditationId = "A-17", AccreditationStatus = AccreditationStatusDto.NotParticipating, MainFunctionId = "AA", SettingsId = setup.Competition.SettingsId } }
        });
        var read = await hub.Invoke<GetAccreditationResponse>("GetAccreditations", new GetAccreditationsRequest { CompetitorType = CompetitorType.Person, Identifier = new Identifier { Id = setup.First.Id } });

        var accreditation = Assert.Single(read.Accreditations);
        // The four stored fields are compared at once as a tuple, so any mismatch fails the
        // assert.
        Assert.Equal(("A-17", AccreditationStatusDto.NotParticipating, "AA", setup.Competition.SettingsId),
            (accreditation.AccreditationId, accreditation.AccreditationStatus, accreditation.MainFunctionId, accreditation.SettingsId));
    }

    [Fact]
    public async Task University_names_of_a_skater_are_saved_and_read_back()
    {
        // The import also stores the nation NOR that the university names.
        var personId = await ImportSkaterAsync("Jon", "Kvam");
        var hub = await Hub(c => c.GetUniversityNamesHub());

        // The save response echoes the stored names, so ShortName can be checked before the
        // separate read.
        var saved = await hub.Invoke<GetUniversityNamesResponse>("SaveUniversityNames", new SaveUniversityNamesRequest { PersonId = personId, Name = "University of Oslo", ShortName = "UiO", City = "Oslo", Country = "Norway", NocCode = "NOR" });
        var read = await hub.Invoke<GetUniversityNamesResponse>("GetUniversityNames", new GetUniversityNamesRequest { PersonId = personId });

        Assert.Equal("UiO", saved.ShortName);
        Assert.Equal(personId, read.PersonId);
        Assert.Equal(new[] { "University of Oslo", "UiO", "Oslo", "Norway", "NOR" }, new[] { read.Name, read.ShortName, read.City, read.Country, read.NocCode });
    }

    /// <summary>A music import from the initial download skips a listed skater who is not stored yet.</summary>
    [Fact]
    public async Task A_music_import_naming_a_skater_not_stored_yet_succeeds()
    {
        var setup = await CompetitionTests.CreateCompetitionAsync(_fixture.Client, "Music Cup");
        // The fixed id with ON DUPLICATE KEY lets the row be written again on a later run. Code
        // MUSIC27 is linked to this competition's settings, and the import's CompetitionCode
        // refers to it.
        Sql($"INSERT INTO OdfCompetition (Id, CompetitionSetting_Id, CompetitionCode) VALUES (9900027, {setup.Competition.SettingsId}, 'MUSIC27') ON DUPLICATE KEY UPDATE CompetitionCode = 'MUSIC27'");
        var people = await Hub(c => c.GetPeopleHub());
        // The one participant, with federation id NOR-2727, has never been stored, which is the
        // case this test covers.
        var xml = """
            <OdfBody CompetitionCode="MUSIC27" DocumentCode="FSK-------------------------------" DocumentType="DT_PARTIC">
              <Competition>
                <Participant Code="M27" GivenName="Nils" FamilyName="Unstored" MainFunctionId="AA01" Organisation="NOR">
                  <Discipline IFId="NOR-2727"><RegisteredEvent Event="FSKMSINGLES-ADULT-----QUAL000100--" /></Discipline>
                </Participant>
              </Competition>
            </OdfBody>
            """;

        var response = await people.Invoke<Response>("ImportFromXml", new ImportFromXmlRequest { ImportXml = xml, ImportInformation = ImportInformation.Music });

        Assert.False(response.HasErrors, response.ErrorMessage);
    }

    [Fact]
    public async Task A_segment_file_with_a_team_is_refused()
    {
        var legacy = await Hub(c => c.GetIsuCalcFsLegacyHub());
        var xml = """
            <ISUCalcFS>
              <Category CAT_TYPE="D">
                <Segments_List><Segment><Participants_List><Participant><Person_Couple_Team PCT_TYPE="TEA" /></Participant></Participants_List></Segment></Segments_List>
              </Category>
            </ISUCalcFS>
            """;

        // A participant whose PCT_TYPE is TEA stops the import with a HubException whose message
        // mentions Team.
        var error = await Assert.ThrowsAsync<HubException>(() => legacy.Invoke<Response>("ImportFromIsuCalcFs", new ImportFromXmlRequest { ImportXml = xml }));

        Assert.Contains("Team", error.Message);
    }
}
