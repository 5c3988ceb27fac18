/*
 * Drives the backend's federation hub against a local LanrotroApiServer and checks what reaches
 * the database and what reaches that server. Each test starts the server with KEY and the JSON
 * answers from StartServerAsync, serves other answers on single paths where it needs them, then
 * starts a BackendProcess whose LanrotroApiBaseUrl points at the server. It connects a Lanrotro
 * hub, saves the key, pulls competition, categories, people, officials or competitors as the case
 * needs, and reads tables back through Query. Every test starts its own backend with its own
 * database, so no test sees rows another one stored.
 */
using Backend.Tests.RunSegment;
using LanrotroServer;
using ServiceContracts.Lanrotro;
using ServiceContracts.RunPerformance;
using ServiceContracts.Settings;
using Xunit;

namespace Backend.Tests.Feeds;

/// <summary>
/// The federation REST API (MelbeVex.RestApi, LanrotroHub) against the stand-in in
/// stubs/LanrotroServer: categories, segments, competitors, people and officials are pulled into
/// the database, segment results are sent back, and a wrong key is refused.
/// </summary>
public class LanrotroTests
{
    /// <summary>
    /// The server is started with this key; a backend that saves another key gets its requests
    /// refused with 401, as the wrong-key test checks.
    /// </summary>
    private const string KEY = "federation-key-1";

    /// <summary>
    /// The competition's own Categories list is empty; the categories come from their own path,
    /// served from CATEGORIES.
    /// </summary>
    private const string COMPETITION = """
        {"CompetitionId": 901, "Name": "Spring Trophy", "ShortName": "ST", "City": "Springfield", "CountryCode": "USA",
         "Season": "2425", "StartDate": "2025-03-01T00:00:00", "EndDate": "2025-03-02T00:00:00", "Categories": []}
        """;

    /// <summary>
    /// One category, 31, with one segment, 311. Several tests splice more entries into this text,
    /// so it must keep ending in a single closing bracket after the last object.
    /// </summary>
    private const string CATEGORIES = """
        [{"CategoryId": 31, "Name": "Junior Women", "CategoryType": "Women", "CategoryLevel": "Junior", "OrderInCompetition": 1,
          "Segments": [{"SegmentId": 311, "Name": "Short Program", "ShortName": "SP", "SegmentType": "ShortProgram",
                        "OrderWithinCategory": 1, "NumberOfJudges": 3}]}]
        """;

    /// <summary>
    /// Two athletes, 5001 and 5002, whose last names the person assertions compare; the tests that
    /// add people append to this text.
    /// </summary>
    private const string PEOPLE = """
        [{"PersonId": 5001, "FirstName": "Anna", "LastName": "Berg", "CountryCode": "USA", "Gender": "Female", "MainFunctionType": "Athlete"},
         {"PersonId": 5002, "FirstName": "Clara", "LastName": "Dahl", "CountryCode": "USA", "Gender": "Female", "MainFunctionType": "Athlete"}]
        """;

    /// <summary>
    /// Both people start in segment 311 with StartOrder 1 and 2, which the upload test reads back
    /// as the athletes' start numbers.
    /// </summary>
    private const string COMPETITORS = """
        [{"PersonId": 5001, "ParticipantSegmentInformations": [{"SegmentId": 311, "StartOrder": 1}]},
         {"PersonId": 5002, "ParticipantSegmentInformations": [{"SegmentId": 311, "StartOrder": 2}]}]
        """;

    /// <summary>
    /// Served only under these four paths; officials, teams and the category 32 competitors are
    /// served by the tests that need them. A test changes an answer by serving the same path again,
    /// before or during the test.
    /// </summary>
    private static async Task<LanrotroApiServer> StartServerAsync()
    {
        // The key passed here is the one the server accepts; see KEY.
        var server = await LanrotroApiServer.StartAsync(KEY);
        server.Serve("/api/competition", COMPETITION);
        server.Serve("/api/competition/categories", CATEGORIES);
        server.Serve("/api/competition/categories/31/competitors", COMPETITORS);
        server.Serve("/api/competition/people", PEOPLE);
        return server;
    }

    /// <summary>
    /// MariaDb connects without a database, hence the USE prefix. The client runs with -N and -B,
    /// so the answer is tab-separated columns, one row per line, with no header and NULL written as
    /// the word NULL; Trim drops the final newline. For example two rows of two columns give
    /// "311\t0\n321\t0". An empty result gives an empty string.
    /// </summary>
    private static string Query(BackendProcess backend, string sql) =>
        BackendProcess.MariaDb("USE `" + backend.DatabaseName + "`; " + sql).Trim();

    /// <summary>
    /// Checks the mapping of federation types onto the program's stored numbers for one singles
    /// category and one pairs category, plus an official.
    /// </summary>
    [Fact]
    public async Task Categories_segments_people_officials_and_competitors_are_pulled_under_their_types()
    {
        // The server is declared before the backend, so await using disposes the backend first and
        // the server last.
        await using var server = await StartServerAsync();
        // TrimEnd(']') removes only the final bracket, because CATEGORIES ends in "}]}]" and the
        // character before the last bracket is a brace. The appended text then starts with a comma
        // and closes the array again, giving a two-category list.
        server.Serve("/api/competition/categories", CATEGORIES.TrimEnd().TrimEnd(']') + """
            ,{"CategoryId": 32, "Name": "Junior Pairs", "CategoryType": "Pairs", "CategoryLevel": "Junior", "OrderInCompetition": 2,
              "Segments": [{"SegmentId": 321, "Name": "Short Program", "SegmentType": "ShortProgram", "OrderWithinCategory": 1}]}]
            """);
        // Person 5002 is also listed as an athlete in PEOPLE, so one person is both a competitor
        // and the referee.
        server.Serve("/api/competition/officials", """[{"PersonId": 5002, "OfficialType": ["Referee"]}]""");
        // A pairs entry names one person and their registered partner; the assertion below expects
        // it stored as one couple.
        server.Serve("/api/competition/categories/32/competitors", """[{"PersonId": 5001, "RegisteredPartnerPersonId": 5002}]""");
        // The settings change is applied before the settings file is written, so the backend reads
        // the server's address when it starts.
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        // ConnectedAsync polls up to 300 times at 100 ms, about 30 seconds, and fails the test if
        // the hub has not connected by then.
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());

        // The key is saved before any pull; the pulls below send it to the server.
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        var competition = await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        Assert.Null(competition.ErrorMessage);
        var categories = await hub.Invoke<GetCategoriesResponse>("GetCategories");
        Assert.Null(categories.ErrorMessage);
        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");
        Assert.Null(people.ErrorMessage);
        var officials = await hub.Invoke<GetOfficialsResponse>("GetOfficials");
        Assert.Null(officials.ErrorMessage);
        // Competitors are pulled per category, so both ids are asked for; each answer must carry
        // no error.
        foreach (var categoryId in new[] { 31, 32 })
            Assert.Null((await hub.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = categoryId })).ErrorMessage);

        // Category.Types Ladies = 1, Pairs = 2; Levels Junior = 1; Segment.Types Short = 0; OfficialFunction Referee = 6.
        Assert.Equal("31\tJunior Women\t1\t1\n32\tJunior Pairs\t2\t1",
            Query(backend, "SELECT ExternalCategoryId, Name, Type, Level FROM Category ORDER BY ExternalCategoryId"));
        // Both segments are short programs, so both store segment type 0.
        Assert.Equal("311\t0\n321\t0", Query(backend, "SELECT ExternalSegmentId, SegmentType FROM Segment ORDER BY ExternalSegmentId"));
        // Only persons come from the people answer; the referee row below joins on these rows.
        Assert.Equal("5001\tBerg\n5002\tDahl", Query(backend, "SELECT ExternalPersonId, LastName FROM Person ORDER BY ExternalPersonId"));
        Assert.Equal("Dahl\t6", Query(backend, "SELECT p.LastName, o.OfficialFunction FROM OfficialInCompetition o JOIN Person p ON p.Id = o.Person_Id"));
        // The women are entered one skater each, the pair as one couple.
        Assert.Equal("31\t2\t0\n32\t0\t1", Query(backend, "SELECT c.ExternalCategoryId, COUNT(s.Competitor_Id_Pk), COUNT(cp.Competitor_Id_Pk) FROM Entry e JOIN Category c ON c.Id = e.Category_Id "
            + "LEFT JOIN `Single` s ON s.Competitor_Id_Pk = e.Competitor_Id LEFT JOIN Couple cp ON cp.Competitor_Id_Pk = e.Competitor_Id GROUP BY c.ExternalCategoryId ORDER BY c.ExternalCategoryId"));
        // All recorded requests are GETs under /api/competition, so a pull alone sends nothing
        // back to the federation.
        Assert.All(server.Requests, request => Assert.StartsWith("GET /api/competition", request));
    }

    /// <summary>
    /// Only the season text of the competition changes; everything else is the usual answer.
    /// </summary>
    [Fact]
    public async Task A_season_the_program_does_not_know_yet_is_pulled_as_the_newest_season()
    {
        await using var server = await StartServerAsync();
        // 2728 is a season the backend has no value for; the stored season must still be the value
        // the comment below names.
        server.Serve("/api/competition", COMPETITION.Replace("\"2425\"", "\"2728\""));
        // The pull runs after the key is saved, as in every test.
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });

        // An unknown season must not make the competition pull fail.
        Assert.Null((await hub.Invoke<GetCompetitionResponse>("GetCompetition")).ErrorMessage);

        // Season2627 = 11.
        Assert.Equal("11", Query(backend, "SELECT Season FROM CompetitionSetting"));
    }

    /// <summary>An official listed once per assignment keeps one row for the role.</summary>
    [Fact]
    public async Task An_official_listed_twice_with_the_same_role_is_saved_once()
    {
        // Both list entries carry the same person and the same role.
        await using var server = await StartServerAsync();
        // Replaces the officials path, which StartServerAsync does not serve.
        server.Serve("/api/competition/officials", """[{"PersonId": 5002, "OfficialType": ["Referee"]}, {"PersonId": 5002, "OfficialType": ["Referee"]}]""");
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        // Official rows refer to Person rows (see the join in the first test), so the people are
        // pulled before the officials.
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        await hub.Invoke<GetPeopleResponse>("GetPeople");

        var officials = await hub.Invoke<GetOfficialsResponse>("GetOfficials");

        Assert.Null(officials.ErrorMessage);
        // One row, not two, for person 5002 as referee.
        Assert.Equal("1", Query(backend, "SELECT COUNT(*) FROM OfficialInCompetition"));
    }

    /// <summary>
    /// Pulls the competition, category 31, people and its competitors, then sends segment 311's
    /// results back to the server.
    /// </summary>
    [Fact]
    public async Task Segment_results_are_sent_to_the_federation()
    {
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        await hub.Invoke<GetCategoriesResponse>("GetCategories");
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        var competitors = await hub.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 31 });
        // The error message is the assertion message, so a failed pull shows why.
        Assert.True(competitors.ErrorMessage == null, competitors.ErrorMessage);
        // SendSegmentResults takes the database's own segment id, not the federation's 311, so it
        // is looked up by ExternalSegmentId.
        var segmentId = int.Parse(Query(backend, "SELECT Id FROM Segment WHERE ExternalSegmentId = '311'"));

        // No scores were entered; the two entered athletes are still sent.
        var sent = await hub.Invoke<SendSegmentResultsResponse>("SendSegmentResults", new SendSegmentResultsRequest { SegmentId = segmentId });

        Assert.True(sent.Success, sent.ErrorMessage);
        // Two athletes, the two entries of category 31.
        Assert.Equal(2, sent.AthleteCount);
        // Assert.Single also fails if the server received more than one result package.
        var package = Newtonsoft.Json.JsonConvert.DeserializeObject<LanrotroSegmentResultPackageDto>(Assert.Single(server.Results));
        Assert.Equal("311", package.ExternalSegmentId);
        // Sorted before comparing, so the order of athletes in the package does not matter.
        Assert.Equal(new[] { 1, 2 }, package.Athletes.Select(athlete => athlete.StartNumber).OrderBy(n => n));
    }

    /// <summary>
    /// Same pulls as the upload test, then builds the competition results file instead of sending.
    /// </summary>
    [Fact]
    public async Task The_competition_results_file_holds_the_imported_category()
    {
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        await hub.Invoke<GetCategoriesResponse>("GetCategories");
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        await hub.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 31 });

        // An empty request; the file covers what the database holds.
        var file = await hub.Invoke<GenerateCompetitionResultsFileResponse>("GenerateCompetitionResultsFile", new GenerateCompetitionResultsFileRequest());

        Assert.True(file.Success, file.ErrorMessage);
        // One category, one segment and two athletes, exactly what CATEGORIES and COMPETITORS
        // provide.
        Assert.Equal((1, 1, 2), (file.CategoryCount, file.SegmentCount, file.AthleteCount));
        // The file's JSON must hold the single category with the federation's ids, not the
        // database's.
        var category = Assert.Single(Newtonsoft.Json.JsonConvert.DeserializeObject<LanrotroCompetitionResultsDto>(file.JsonContent).Categories);
        Assert.Equal(31, category.CategoryId);
        Assert.Equal(311, Assert.Single(category.Segments).SegmentId);
        Assert.Equal(2, category.Participants.Count);
    }

    /// <summary>
    /// Saves a second key after the API key and checks both come back together and sit in one table
    /// row.
    /// </summary>
    [Fact]
    public async Task The_results_key_is_saved_beside_the_api_key_and_read_back()
    {
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });

        // Saved after SaveApiKey, so this must not overwrite the API key in the same row.
        var saved = await hub.Invoke<SaveResultsApiKeyResponse>("SaveResultsApiKey", new SaveResultsApiKeyRequest { ResultsApiKey = "results-key-1" });

        Assert.True(saved.Success, saved.ErrorMessage);
        var keys = await hub.Invoke<GetApiKeyResponse>("GetApiKey");
        // GetApiKey must return both keys side by side.
        Assert.Equal((KEY, "results-key-1"), (keys.ApiKey, keys.ResultsApiKey));
        // Tab-separated from Query: the two columns of the one row.
        Assert.Equal(KEY + "\tresults-key-1", Query(backend, "SELECT ApiKey, ResultsApiKey FROM LanrotroApiSettings"));
    }

    /// <summary>
    /// Needs only the competition and categories pulled, so segment 311 exists to receive the
    /// layout.
    /// </summary>
    [Fact]
    public async Task A_custom_layout_is_imported_into_a_segment_through_the_hub()
    {
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        await hub.Invoke<GetCategoriesResponse>("GetCategories");
        var segmentId = int.Parse(Query(backend, "SELECT Id FROM Segment WHERE ExternalSegmentId = '311'"));

        // The layout is minimal JSON with an empty row list.
        var imported = await hub.Invoke<ImportCustomLayoutResponse>("ImportCustomLayout",
            new ImportCustomLayoutRequest { SegmentId = segmentId, JsonContent = "{\"panel\": {\"rows\": []}}" });

        Assert.True(imported.Success, imported.ErrorMessage);
        // The segment's name as pulled from CATEGORIES.
        Assert.Equal("Short Program", imported.SegmentName);
        // Only checks that the panel key is stored, not the exact stored text.
        Assert.Contains("\"panel\"", Query(backend, "SELECT CustomLayoutJson FROM Segment WHERE Id = " + segmentId));
    }

    /// <summary>
    /// Both segments carry component and deduction factors of the same Types; each segment must get
    /// its own rows rather than share them.
    /// </summary>
    [Fact]
    public async Task Each_segment_keeps_its_own_components_and_deductions_of_the_same_types()
    {
        await using var server = await StartServerAsync();
        // A JSON property, not an object: it is spliced into each of the two segment objects
        // below.
        const string rules = """
            "SegmentRules": {"ComponentFactors": [{"Factor": 1.0, "Name": "Composition", "Type": "SkatingComponent1"}, {"Factor": 1.0, "Name": "Presentation", "Type": "SkatingComponent2"}],
                             "DeductionFactors": [{"Factor": 1.0, "Name": "Time violation", "Type": "TimeViolation"}]}
            """;
        // Replaces CATEGORIES with one category holding two segments, 311 and 312, each with the
        // same rules.
        server.Serve("/api/competition/categories", """
            [{"CategoryId": 31, "Name": "Junior Women", "CategoryType": "Women", "CategoryLevel": "Junior", "OrderInCompetition": 1,
              "Segments": [{"SegmentId": 311, "Name": "Short Program", "SegmentType": "ShortProgram", "OrderWithinCategory": 1, "NumberOfJudges": 3, 
            """ + rules + """
            },
                           {"SegmentId": 312, "Name": "Free Skating", "SegmentType": "FreeSkating", "OrderWithinCategory": 2, "NumberOfJudges": 3, 
            """ + rules + "}]}]");
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");

        var categories = await hub.Invoke<GetCategoriesResponse>("GetCategories");

        Assert.True(categories.ErrorMessage == null, categories.ErrorMessage);
        // Components and deductions hang off a SegmentParameter, which hangs off a Segment; the
        // shared join counts rows per external segment.
        const string join = " JOIN SegmentParameter p ON p.Id = x.SegmentParameter_Id JOIN Segment s ON s.Id = p.Segment_Id GROUP BY s.ExternalSegmentId ORDER BY s.ExternalSegmentId";
        // Two components per segment, so four rows in all.
        Assert.Equal("311\t2\n312\t2", Query(backend, "SELECT s.ExternalSegmentId, COUNT(*) FROM SegmentSkatingComponent x" + join));
        // One deduction per segment.
        Assert.Equal("311\t1\n312\t1", Query(backend, "SELECT s.ExternalSegmentId, COUNT(*) FROM SegmentDeduction x" + join));
    }

    /// <summary>
    /// The backend holds a key the server does not accept.
    /// </summary>
    [Fact]
    public async Task A_wrong_key_is_refused_and_nothing_is_saved()
    {
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        // Saving the key itself talks to no server here, so it does not fail.
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = "wrong-key" });

        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");

        Assert.False(people.Success);
        // 401 is the HTTP status for a refused authorization; the backend passes it on in its
        // message.
        Assert.Contains("401", people.ErrorMessage);
        // The refused pull stored no person.
        Assert.Equal("0", Query(backend, "SELECT COUNT(*) FROM Person"));
    }

    /// <summary>
    /// A pulled club whose short name a club entered by hand already holds can't be stored: the pull
    /// says so, and the other clubs and the people are still saved.
    /// </summary>
    [Fact]
    public async Task A_club_that_fails_to_save_with_the_people_is_reported_and_the_rest_is_saved()
    {
        // Two people, each with a club: 71 with short name SSC, 72 with short name SHC.
        await using var server = await StartServerAsync();
        server.Serve("/api/competition/people", """
            [{"PersonId": 5001, "FirstName": "Anna", "LastName": "Berg", "Club": {"ClubId": 71, "ClubLongName": "Springfield Skating Club", "ClubShortName": "SSC"}},
             {"PersonId": 5002, "FirstName": "Clara", "LastName": "Dahl", "Club": {"ClubId": 72, "ClubLongName": "Shelbyville Skating Club", "ClubShortName": "SHC"}}]
            """);
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        await using var client = backend.CreateClient();
        // A club entered by hand under short name SSC, with another name, so pulled club 71
        // collides with it; the club hub and the Lanrotro hub share one client.
        await (await BackendProcess.ConnectedAsync(client.GetClubHub())).Invoke<SaveClubResponse>("SaveClub", new SaveClubRequest { Club = new ClubDto { ShortName = "SSC", Name = "Sunnydale Skating Club" } });
        var hub = await BackendProcess.ConnectedAsync(client.GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");

        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");

        // The message names the pulled club and its federation id.
        Assert.Contains("Club 'Springfield Skating Club' (ID: 71) failed", people.ErrorMessage);
        // Berg, whose club failed, keeps no club; Dahl gets SHC.
        Assert.Equal("Berg\tNULL\nDahl\tSHC", Query(backend, "SELECT LastName, Club FROM Person ORDER BY LastName"));
    }

    /// <summary>
    /// A person the database refuses on a later pull is reported, and the people after it are still
    /// updated (the failed record is not written again with each of them).
    /// </summary>
    [Fact]
    public async Task A_person_that_fails_to_save_is_reported_and_the_people_after_it_are_still_saved()
    {
        // Three people: the two from PEOPLE and 5003.
        await using var server = await StartServerAsync();
        var people = PEOPLE.TrimEnd().TrimEnd(']') + """,{"PersonId": 5003, "FirstName": "Eva", "LastName": "Falk", "CountryCode": "USA"}]""";
        server.Serve("/api/competition/people", people);
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        // The first pull stores all three with their original first names.
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        // From now on the database refuses any row whose first name is Refused.
        Query(backend, "ALTER TABLE Person ADD CONSTRAINT Refused CHECK (FirstName <> 'Refused')");
        // The second pull renames all three: Anna to Refused, Clara to Carla, Eva to Eve.
        server.Serve("/api/competition/people", people.Replace("Anna", "Refused").Replace("Clara", "Carla").Replace("Eva", "Eve"));

        var pulled = await hub.Invoke<GetPeopleResponse>("GetPeople");

        // Only Anna's update is refused, and the message names the name that failed.
        Assert.Contains("Person 'Refused Berg' (ID: 5001) failed", pulled.ErrorMessage);
        // Anna keeps her stored name; Carla and Eve, pulled after her, are updated.
        Assert.Equal("Anna\nCarla\nEve", Query(backend, "SELECT FirstName FROM Person ORDER BY ExternalPersonId"));
    }

    /// <summary>A people answer without a list (outage) is a failure and deletes no stored person.</summary>
    [Fact]
    public async Task A_people_answer_without_a_list_is_a_failure_and_keeps_the_stored_people()
    {
        // Stores the two people of PEOPLE first.
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        // The people path now answers with JSON null instead of a list.
        server.Serve("/api/competition/people", "null");

        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");

        Assert.False(people.Success);
        // Both stored people remain.
        Assert.Equal("2", Query(backend, "SELECT COUNT(*) FROM Person"));
    }

    /// <summary>
    /// A person gone from the pull who can't be deleted (still a team's member) is reported, and the
    /// other people gone from it are still deleted.
    /// </summary>
    [Fact]
    public async Task A_person_that_fails_to_delete_is_reported_and_the_other_missing_people_are_still_deleted()
    {
        // The competition is not pulled first here; the people pull alone is enough.
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        // Three people: 5001, 5002 and 5003.
        server.Serve("/api/competition/people", PEOPLE.TrimEnd().TrimEnd(']') + """,{"PersonId": 5003, "FirstName": "Eva", "LastName": "Falk"}]""");
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        // Makes Anna undeletable: competitor 900450 + 5001 - 5000 = 900451 is Anna's single and
        // 900452 Clara's, and team 900453 lists 900451 as a member.
        Query(backend, """
            INSERT INTO Competitor (Id) VALUES (900451), (900452), (900453); INSERT INTO Single (Competitor_Id_Pk, Person_Id) SELECT 900450 + ExternalPersonId - 5000, Id FROM Person WHERE ExternalPersonId < 5003;
            INSERT INTO Team (Competitor_Id_Pk, Name) VALUES (900453, 'Team North'); INSERT INTO TeamMembers (Team_Id_Pk_Fk, Competitor_Id_Pk_Fk) VALUES (900453, 900451);
            """);
        // Only 5003 is still listed, so 5001 and 5002 are now missing from the pull.
        server.Serve("/api/competition/people", """[{"PersonId": 5003, "FirstName": "Eva", "LastName": "Falk"}]""");

        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");

        // The message names the person whose delete failed, with the federation id.
        Assert.Contains("Failed to delete person 'Anna Berg' (ID: 5001)", people.ErrorMessage);
        // 5001 stays because of the team; 5002 is deleted; 5003 stays.
        Assert.Equal("5001\n5003", Query(backend, "SELECT ExternalPersonId FROM Person ORDER BY ExternalPersonId"));
    }

    /// <summary>
    /// Answers without a list (outage) for the categories, a category's segments and competitors,
    /// the teams and the officials are failures and delete nothing stored.
    /// </summary>
    [Fact]
    public async Task Answers_without_a_list_are_failures_and_delete_nothing_stored()
    {
        // Serves officials and teams as well, so that every list below has stored rows to lose.
        await using var server = await StartServerAsync();
        server.Serve("/api/competition/officials", """[{"PersonId": 5002, "OfficialType": ["Referee"]}]""");
        server.Serve("/api/competition/teams", """[{"TeamId": 61, "TeamName": "North"}]""");
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        // These pulls store one category, one segment, two people, one team, one official and two
        // entries.
        await hub.Invoke<GetCompetitionResponse>("GetCompetition");
        await hub.Invoke<GetCategoriesResponse>("GetCategories");
        await hub.Invoke<GetPeopleResponse>("GetPeople");
        await hub.Invoke<GetTeamsResponse>("GetTeams");
        await hub.Invoke<GetOfficialsResponse>("GetOfficials");
        await hub.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 31 });
        // Every list path now answers with JSON null, including the segments path, which was never
        // asked for before.
        foreach (var path in new[] { "/categories", "/categories/31/segments", "/categories/31/competitors", "/teams", "/officials" })
            server.Serve("/api/competition" + path, "null");

        // Each pull must report a failure rather than treat null as an empty list.
        Assert.False((await hub.Invoke<GetCategoriesResponse>("GetCategories")).Success);
        Assert.False((await hub.Invoke<GetSegmentsResponse>("GetSegments", new GetSegmentsRequest { CategoryId = 31 })).Success);
        Assert.False((await hub.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 31 })).Success);
        Assert.False((await hub.Invoke<GetTeamsResponse>("GetTeams")).Success);
        Assert.False((await hub.Invoke<GetOfficialsResponse>("GetOfficials")).Success);
        // The stored counts are unchanged: one category, one segment, two entries, one team and
        // one official.
        Assert.Equal("1\t1\t2\t1\t1", Query(backend, "SELECT (SELECT COUNT(*) FROM Category), (SELECT COUNT(*) FROM Segment), (SELECT COUNT(*) FROM Entry), "
            + "(SELECT COUNT(*) FROM SynchronizedTeam), (SELECT COUNT(*) FROM OfficialInCompetition)"));
    }

    /// <summary>A person listed twice in one answer is stored once, so the next pull still saves the people.</summary>
    [Fact]
    public async Task A_person_listed_twice_is_stored_once_and_the_next_pull_still_saves()
    {
        // The list holds three records, 5001 twice.
        await using var server = await StartServerAsync();
        // The second 5001 record carries fewer fields than the first.
        server.Serve("/api/competition/people", PEOPLE.TrimEnd().TrimEnd(']') + """,{"PersonId": 5001, "FirstName": "Anna", "LastName": "Berg", "MainFunctionType": "Athlete"}]""");
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        // The first pull must store the duplicate only once.
        await hub.Invoke<GetPeopleResponse>("GetPeople");

        var people = await hub.Invoke<GetPeopleResponse>("GetPeople");

        // The second pull reports three saved, one per record in the answer, duplicate included.
        Assert.Equal(3, people.SavedCount);
        // Still only two rows, one per person id.
        Assert.Equal("5001\n5002", Query(backend, "SELECT ExternalPersonId FROM Person ORDER BY ExternalPersonId"));
    }

    /// <summary>The client's Show scores button sends End; showing the skater's scores uploads the segment's results with no hub call.</summary>
    [Fact]
    public async Task Showing_a_skaters_scores_uploads_the_segments_results_by_itself()
    {
        // No results are sent through the hub in this test; only the server's recorded results are
        // read.
        await using var server = await StartServerAsync();
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = server.BaseAddress);
        // The seeding comes from RunSegmentTests and writes into this backend's database.
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var hub = await BackendProcess.ConnectedAsync(client.GetLanrotroHub());
        // The key is saved so the upload triggered below can reach the server.
        await hub.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = KEY });
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await RunSegmentTests.SelectSegmentAndFirstSkaterAsync(runSegment);
        // Marks the first skater with the three marks given.
        await RunSegmentTests.MarkFirstSkaterAsync(await BackendProcess.ConnectedAsync(client.GetTechnicalPanelHub()), await BackendProcess.ConnectedAsync(client.GetJudgesInputHub()), "2", "2", "2");

        // End with the competitor selection is what the client's Show scores button sends.
        await runSegment.Invoke<ChangeSegmentStateResponse>("ChangeSegmentState", new ChangeSegmentStateRequest { Action = RunSegmentActions.End, SelectionType = StartListSelectionTypes.Competitor });
        // The upload is not awaited by the hub call, so this polls up to 100 times at 200 ms,
        // about 20 seconds, for a result to arrive.
        for (var i = 0; i < 100 && server.Results.Count == 0; i++)
            await Task.Delay(200);

        var package = Newtonsoft.Json.JsonConvert.DeserializeObject<LanrotroSegmentResultPackageDto>(Assert.Single(server.Results));
        // The package carries the seeded segment's database id.
        Assert.Equal(RunSegmentTests.SegmentId, package.InternalSegmentId);
        // The first skater, marked above, is sent as finished.
        Assert.True(package.Athletes.Single(athlete => athlete.StartNumber == 1).ScoringDone);
    }
}
