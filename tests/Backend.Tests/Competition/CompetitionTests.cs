/*
 * Tests the competition, category, entry, segment, schedule, custom setup and result-clearing hubs
 * of a running backend over SignalR. Each test writes through one hub call and then reads the data
 * back through others. All tests in the "Backend" collection share one client and one database, so
 * CreateCompetitionAsync builds a fresh competition under the test's own name and returns its ids
 * in a Setup record, which PeopleTests also uses. List assertions can use Single because a
 * competition saved without a SettingsId gets its own settings id, and lists are requested for
 * that id only.
 */
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.TimeSchedule;
using Xunit;

namespace Backend.Tests.Competition;

/// <summary>
/// Competition management (MelbeVex.CompetitionManagement) and people (MelbeVex.People) through
/// ServiceContracts' client against the backend's MariaDB: each test saves what it reads back.
/// </summary>
[Collection("Backend")]
public class CompetitionTests
{
    /// <summary>
    /// xUnit gives every class in the "Backend" collection the same fixture instance, so the
    /// backend process, client and database persist from one test to the next.
    /// </summary>
    private readonly BackendFixture _fixture;

    public CompetitionTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// The delegate chooses which hub proxy to take from the shared client factory, and
    /// ConnectedAsync returns it only after it has connected, so callers can Invoke at once.
    /// </summary>
    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    /// <summary>A competition with a men's category, two entered skaters and a short program.</summary>
    internal static async Task<Setup> CreateCompetitionAsync(ServiceFactory client, string name)
    {
        // Each hub exposes its own set of methods, so the helper opens four proxies and connects
        // all of them before the first save.
        var competitionOnly = await BackendProcess.ConnectedAsync(client.GetCompetitionOnlyHub());
        var competitionHub = await BackendProcess.ConnectedAsync(client.GetCompetitionHub());
        var segmentHub = await BackendProcess.ConnectedAsync(client.GetSegmentHub());
        var people = await BackendProcess.ConnectedAsync(client.GetPeopleHub());

        // No SettingsId is sent, so the backend assigns a new one, and later list calls use it to
        // see only this competition. ShortName takes the first three characters, so the name must
        // be at least three long or Substring throws; for example, "Draw Cup" gives "Dra".
        var competition = (await competitionOnly.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest
        {
            Setting = new CompetitionDetailsDto { Name = name, ShortName = name.Substring(0, 3), Place = "Oslo", StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 3) }
        })).Detail;
        // The category refers to the competition through ParentEventId, so it can only be saved
        // after the competition's Id has come back.
        var category = (await competitionHub.Invoke<SaveCategoryResponse>("SaveCategory", new SaveCategoryRequest
        {
            Setting = new CategoryDto { ParentEventId = competition.Id, Type = CategoryTypeDto.Men, Level = Level.Senior, Name = "Men", ShortName = "M" }
        })).Detail!;
        // Both people must exist before SaveEntries, because each entry refers to a person by the
        // Id returned here.
        var first = await SavePersonAsync(people, "Anders", "Berg", PersonGender.Male);
        var second = await SavePersonAsync(people, "Carl", "Dahl", PersonGender.Male);
        // SaveEntries reports failure inside a plain Response instead of throwing, so the next
        // line asserts on HasErrors and shows ErrorMessage if it is set.
        var entries = await competitionHub.Invoke<Response>("SaveEntries", new SaveEntriesRequest
        {
            CategoryId = category.Id,
            Entries = new List<SaveEntryDto> { Entry(first.Id), Entry(second.Id) }
        });
        Assert.False(entries.HasErrors, entries.ErrorMessage);
        // The segment is attached to the category with ParentCategoryId, so a segment can only be
        // added after its category exists.
        var segment = (await segmentHub.Invoke<SaveSegmentResponse>("SaveSegment", new SaveSegmentRequest
        {
            Setting = new SegmentDetailDto { ParentCategoryId = category.Id, Name = "Short Program", ShortName = "SP", SegmentType = SegmentTypeDto.Short, SegmentStatus = ScheduleStatusDto.Scheduled, NumberOfJudges = 9, StartTime = new DateTime(2026, 3, 1, 10, 0, 0) }
        })).Detail;
        // First and Second are the two entered people, in the order they were saved.
        return new Setup(competition, category, segment, first, second);
    }

    /// <summary>
    /// federationId defaults to null. The method returns the SavePerson object carried by the
    /// response, and callers use its Id as a person or competitor id.
    /// </summary>
    internal static async Task<PersonDto> SavePersonAsync(IHubProxy people, string firstName, string lastName, PersonGender gender, string federationId = null)
    {
        var response = await people.Invoke<SavePersonResponse>("SavePerson", new SavePersonRequest
        {
            SavePerson = new SavePerson { FirstName = firstName, LastName = lastName, Gender = gender, FederationId = federationId }
        });
        return response.SavePerson;
    }

    /// <summary>
    /// The Identifier carries the person's id, not an entry id, and every entry is saved with
    /// Active status.
    /// </summary>
    private static SaveEntryDto Entry(int personId) => new() { Entry = new Identifier { Id = personId }, Status = EntryStatusDto.Active };

    [Fact]
    public async Task A_saved_competition_is_listed_with_its_settings()
    {
        var hub = await Hub(c => c.GetCompetitionOnlyHub());

        // Saved without a SettingsId, this competition gets settings of its own; the asserts below
        // read that id from saved.Detail.
        var saved = await hub.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest { Setting = new CompetitionDetailsDto { Name = "Spring Trophy", ShortName = "ST", Place = "Oslo", StartDate = new DateTime(2026, 3, 1), EndDate = new DateTime(2026, 3, 3) } });
        var settings = await hub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
        // Single in the asserts below holds because the list is filtered to the new settings id,
        // even though other tests leave their competitions in the database.
        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = saved.Detail.SettingsId });
        var details = await hub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById", new GetCompetitionDetailsRequest { Competition = new Identifier { Id = saved.Detail.Id } });

        Assert.True(saved.Detail.Id > 0);
        // Contains is used instead of Single because the settings list covers every competition in
        // the shared database.
        Assert.Contains(settings.Settings, s => s.SettingsId.Id == saved.Detail.SettingsId && s.DisplayName == "Spring Trophy");
        Assert.Equal("Spring Trophy", Assert.Single(list.Competitions).Name);
        Assert.Equal("Oslo", details.Competition.Place);
    }

    [Fact]
    public async Task The_competition_list_gives_each_competition_its_own_id_and_categories()
    {
        var setup = await CreateCompetitionAsync(_fixture.Client, "Tree Cup");
        var hub = await Hub(c => c.GetCompetitionOnlyHub());

        // The list is expected to nest each category inside its competition and each segment
        // inside its category, with the ids from the Setup.
        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = setup.Competition.SettingsId });

        var listed = Assert.Single(list.Competitions);
        Assert.Equal(setup.Competition.Id, listed.Id);
        Assert.Equal(setup.Competition.SettingsId, listed.SettingsId);
        var category = Assert.Single(listed.Categories);
        Assert.Equal(setup.Category.Id, category.Id);
        Assert.Equal(setup.Segment.Id, Assert.Single(category.Segments).Id);
    }

    [Fact]
    public async Task A_team_event_lists_its_category_under_the_team_event_type()
    {
        var setup = await CreateCompetitionAsync(_fixture.Client, "Team Cup");
        var hub = await Hub(c => c.GetCompetitionOnlyHub());
        // Passing the Setup's SettingsId puts the team event under the same settings, so the list
        // for that id returns two competitions.
        var teamEvent = (await hub.Invoke<SaveEventResponse>("SaveCompetition", new SaveEventRequest
        {
            Setting = new CompetitionDetailsDto { Name = "Team Event", ShortName = "TE", IsTeamCompetition = true, SettingsId = setup.Competition.SettingsId }
        })).Detail;
        await (await Hub(c => c.GetCompetitionHub())).Invoke<SaveCategoryResponse>("SaveCategory", new SaveCategoryRequest
        {
            Setting = new CategoryDto { ParentEventId = teamEvent.Id, Type = CategoryTypeDto.Men, Level = Level.Senior, Name = "Team Men", ShortName = "TM" }
        });

        var list = await hub.Invoke<GetCompetitionListResponse>("GetCompetitionList", new GetCompetitionListRequest { SettingsId = setup.Competition.SettingsId });

        // Ordering by IsTeamCompetition puts false first, so the expected pairs are the normal
        // competition with ParentEventType.Event and then the team event with TeamEvent. Each
        // competition must hold exactly one category.
        Assert.Equal(new[] { (false, ParentEventType.Event), (true, ParentEventType.TeamEvent) },
            list.Competitions.OrderBy(c => c.IsTeamCompetition).Select(c => (c.IsTeamCompetition, Assert.Single(c.Categories).ParentEventType)));
    }

    [Fact]
    public async Task Entries_and_a_segment_are_read_back_from_the_category()
    {
        var setup = await CreateCompetitionAsync(_fixture.Client, "Entry Cup");
        var competitionHub = await Hub(c => c.GetCompetitionHub());
        var segmentHub = await Hub(c => c.GetSegmentHub());

        var entries = await competitionHub.Invoke<GetEntriesSingleResponse>("GetEntriesSingle", new GetEntriesRequest { CategoryId = setup.Category.Id });
        var segment = await segmentHub.Invoke<GetSegmentDetailsResponse>("GetSegmentDetailsById", new SegmentRequest { Segment = new Identifier { Id = setup.Segment.Id } });

        // Last names are sorted before comparison because the order in which GetEntriesSingle
        // returns entries is not asserted.
        Assert.Equal(new[] { "Berg", "Dahl" }, entries.Entries.Select(e => e.LastName).OrderBy(n => n));
        Assert.False(segment.HasErrors, segment.ErrorMessage);
        Assert.Equal("SP", segment.SegmentDetail.ShortName);
        Assert.Equal(setup.Category.Id, segment.SegmentDetail.ParentCategoryId);
    }

    [Fact]
    public async Task Branding_is_saved_in_the_settings_file_and_the_backend_is_initialised()
    {
        var hub = await Hub(c => c.GetCompetitionOnlyHub());

        // The branding path is saved, then read back through a separate call, then InitBackend
        // runs on the same connection.
        var saved = await hub.Invoke<BrandingSettingsResponse>("SaveBrandingSettings", new BrandingSettingsRequest { BrandingPath = "/srv/branding" });
        var read = await hub.Invoke<BrandingSettingsResponse>("GetBrandingSettings", new Request());
        var init = await hub.Invoke<SetInitBackendResponse>("InitBackend", new SetInitBackendRequest());

        Assert.Equal("/srv/branding", saved.BrandingPath);
        Assert.Equal("/srv/branding", read.BrandingPath);
        // Besides the hub answer, the settings file on disk must hold the path as indented JSON,
        // with a space after the colon.
        Assert.Contains("\"BrandingPath\": \"/srv/branding\"", File.ReadAllText(_fixture.Backend.SettingsFile));
        // InitBackend is only checked for returning a response at all.
        Assert.NotNull(init);
    }

    [Fact]
    public async Task An_unknown_segment_is_reported()
    {
        var segmentHub = await Hub(c => c.GetSegmentHub());

        // No segment with this id exists. The miss comes back inside the response, with HasErrors
        // set and a message that names the id, rather than as a HubException.
        var segment = await segmentHub.Invoke<GetSegmentDetailsResponse>("GetSegmentDetailsById", new SegmentRequest { Segment = new Identifier { Id = 987654 } });

        Assert.True(segment.HasErrors);
        Assert.Equal("Segment with Id 987654 not found.", segment.ErrorMessage);
    }

    [Fact]
    public async Task A_drawn_start_order_gives_the_start_list_and_the_schedule()
    {
        var setup = await CreateCompetitionAsync(_fixture.Client, "Draw Cup");
        var competitionHub = await Hub(c => c.GetCompetitionHub());
        var scheduleHub = await Hub(c => c.GetTimeScheduleHub());
        // Entries are found by a case-insensitive display-name match because the test does not fix
        // the case or format of DisplayName.
        var before = await competitionHub.Invoke<GetStartListResponse>("GetStartList", new GetStartListRequest { SegmentId = setup.Segment.Id });
        var dahl = before.Entries.Single(e => e.DisplayName.Contains("Dahl", StringComparison.OrdinalIgnoreCase));
        var berg = before.Entries.Single(e => e.DisplayName.Contains("Berg", StringComparison.OrdinalIgnoreCase));

        // The draw reverses the entry order: the person saved second gets start number 1 and the
        // person saved first gets start number 2.
        var drawn = await competitionHub.Invoke<StartOrderResponse>("SetStartOrder", new SetStartOrderRequest
        {
            SegmentId = setup.Segment.Id,
            StartOrder = new List<SetStartListCompetitorDto>
            {
                new() { Id = dahl.Id, CompetitorId = dahl.CompetitorId, StartNumber = 1, Status = CompetitorStatus.Active },
                new() { Id = berg.Id, CompetitorId = berg.CompetitorId, StartNumber = 2, Status = CompetitorStatus.Active }
            }
        });
        var after = await competitionHub.Invoke<GetStartListResponse>("GetStartList", new GetStartListRequest { SegmentId = setup.Segment.Id });
        var schedule = await scheduleHub.Invoke<GetSegmentScheduleResponse>("GetSegmentSchedule", new GetSegmentScheduleRequest { SegmentId = setup.Segment.Id });

        Assert.False(drawn.HasErrors, drawn.ErrorMessage);
        // After the draw, start numbers 1 and 2 must each appear exactly once, and each must
        // belong to the person it was given to.
        Assert.Equal(new[] { 1, 2 }, after.Entries.OrderBy(e => e.StartNumber).Select(e => e.StartNumber));
        Assert.Contains("Dahl", after.Entries.Single(e => e.StartNumber == 1).DisplayName, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("Berg", after.Entries.Single(e => e.StartNumber == 2).DisplayName, StringComparison.OrdinalIgnoreCase);
        // The schedule is only checked for being returned for the same segment.
        Assert.Equal(setup.Segment.Id, schedule.SegmentSchedule.SegmentId);
    }

    [Fact]
    public async Task A_start_number_given_twice_is_refused()
    {
        // This test makes no competition: the request's segment id and competitor ids need not
        // exist, because the duplicate is refused anyway.
        var competitionHub = await Hub(c => c.GetCompetitionHub());

        // The numbers are checked before the segment is read.
        var error = await Assert.ThrowsAsync<HubException>(() => competitionHub.Invoke<StartOrderResponse>("SetStartOrder", new SetStartOrderRequest
        {
            SegmentId = 1,
            StartOrder = new List<SetStartListCompetitorDto>
            {
                new() { Id = 1, StartNumber = 3, Status = CompetitorStatus.Active },
                new() { Id = 2, StartNumber = 3, Status = CompetitorStatus.Active }
            }
        }));

        // The duplicate surfaces as a thrown HubException, unlike the errors returned inside a
        // Response in other tests.
        Assert.Contains("Duplicated start number 3", error.Message);
    }

    [Fact]
    public async Task A_custom_setup_passing_the_schema_is_stored_under_title_and_version()
    {
        var hub = await Hub(c => c.GetParameterHub());
        // The setup has Title "Club", Version "2" and one Year element holding an empty
        // CustomDifficulties.
        const string xml = "<Setups xmlns=\"http://tempuri.org/SetupDefinition.xsd\" Title=\"Club\" Version=\"2\"><Year Value=\"2026\"><CustomDifficulties /></Year></Setups>";

        var saved = await hub.Invoke<Response>("SaveCustomSetup", new ServiceContracts.Setup.SaveSetupRequest { Xml = xml });
        var setups = await hub.Invoke<ServiceContracts.Setup.GetSetupsResponse>("GetCustomSetups", new Request());

        Assert.False(saved.HasErrors, saved.ErrorMessage);
        // The stored name joins title and version as "Title vVersion", so "Club" and "2" give
        // "Club v2".
        Assert.Contains(setups.CustomSetups, s => s.Name == "Club v2" && s.Title == "Club" && s.Version == "2");
    }

    [Fact]
    public async Task A_custom_setup_outside_the_schema_is_refused()
    {
        var hub = await Hub(c => c.GetParameterHub());

        // Compared with the accepted setup, this root element has no Year child. The refusal comes
        // back in the response with HasErrors set, not as an exception.
        var saved = await hub.Invoke<Response>("SaveCustomSetup", new ServiceContracts.Setup.SaveSetupRequest { Xml = "<Setups xmlns=\"http://tempuri.org/SetupDefinition.xsd\" Title=\"Club\" Version=\"3\" />" });

        Assert.True(saved.HasErrors);
        Assert.StartsWith("Could not validate custom setup with setup definition schema", saved.ErrorMessage);
    }

    [Fact]
    public async Task The_results_of_a_segment_are_cleared()
    {
        var setup = await CreateCompetitionAsync(_fixture.Client, "Clear Cup");
        var clearer = await Hub(c => c.GetResultClearerHub());

        // The freshly made segment has no scores yet, so this only shows that clearing a segment
        // without results reports no error.
        var response = await clearer.Invoke<Response>("DeleteSegmentResults", new DeleteSegmentResultsRequest { SegmentId = setup.Segment.Id });

        Assert.False(response.HasErrors, response.ErrorMessage);
    }
}

/// <summary>
/// Holds what CreateCompetitionAsync saved, so tests can refer to the competition, category,
/// segment and both entered people by id.
/// </summary>
internal sealed record Setup(CompetitionDetailsDto Competition, CategoryDto Category, SegmentDetailDto Segment, PersonDto First, PersonDto Second);
