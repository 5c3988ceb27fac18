/*
 * Tests drive a running backend over its SignalR hubs and plain HTTP: hub negotiation, settings
 * written to the settings file, permissions without a licence, database creation, switching,
 * backup, restore and deletion rules, request validation and client authorization. Results are
 * checked both through hub replies and directly, by reading Backend.SettingsFile and running SQL
 * through BackendProcess.MariaDb. BackendStartTests starts a separate backend with a broken
 * database password to check the page it serves when start-up fails.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using ServiceContracts;
using ServiceContracts.Database;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another and hands each the same collection
/// fixture, so every BackendTests test talks to one backend process and one database; that shared
/// state is why the tests below pick their own names and undo their changes in finally blocks.
/// </summary>
[Collection("Backend")]
public class BackendTests
{
    private readonly BackendFixture _fixture;

    public BackendTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private BackendProcess Backend => _fixture.Backend;

    /// <summary>
    /// Both helpers take hub proxies from the fixture's shared Client and pass them through
    /// BackendProcess.ConnectedAsync before any method is invoked on them.
    /// </summary>
    private Task<IHubProxy> DatabaseHub() => BackendProcess.ConnectedAsync(_fixture.Client.GetDatabaseHub());

    private Task<IHubProxy> SettingsHub() => BackendProcess.ConnectedAsync(_fixture.Client.GetSettingsHub());

    [Fact]
    public async Task Backend_serves_its_hubs_under_signalr()
    {
        using var http = new HttpClient();
        // A POST to /signalr/{hub}/negotiate is the first request of a SignalR connection, so a
        // success status for each name shows that the hub is mapped under the signalr path without
        // opening a full connection.
        foreach (var hub in new[] { "settingsHub", "databaseHub", "backupConfigurationHub", "scoreBoardControlHub" })
        {
            var response = await http.PostAsync($"{Backend.BaseUrl}/signalr/{hub}/negotiate?negotiateVersion=1", null);
            Assert.True(response.IsSuccessStatusCode, hub);
        }
    }

    [Fact]
    public async Task Client_opening_every_hub_as_the_shell_does_is_connected()
    {
        await using var client = Backend.CreateClient();
        // MelbeVex.Ui.Shell's ConfigurationHelper opens every hub the factory names; the shell
        // leaves its splash screen when all of them are connected.
        foreach (var hubName in client.GetAvailableHubNames())
            await BackendProcess.ConnectedAsync(client.GetOrCreate(hubName));

        // The state is asserted only after every named hub has been awaited, so one hub that never
        // connects makes CombinedState differ from Connected and fails the test.
        Assert.Equal(HubConnectionState.Connected, client.CombinedState);
    }

    [Fact]
    public async Task Settings_are_read_and_saved_through_the_settings_hub()
    {
        var hub = await SettingsHub();

        // Saving and then reading on the same hub checks both the reply to the save and that the
        // value was kept; the last assertion depends on the exact JSON text, including the space
        // after the colon and the enum written as the string "Menu".
        var saved = await hub.Invoke<UiSettingsResponse>("SaveUiSettings", new UiSettingsRequest { NavigationPosition = NavigationPosition.Menu });
        var read = await hub.Invoke<UiSettingsResponse>("GetUiSettings", new UiSettingsRequest());
        var legacy = await hub.Invoke<LegacyModeResponse>("GetLegacyMode", new LegacyModeRequest());

        Assert.Equal(NavigationPosition.Menu, saved.NavigationPosition);
        Assert.Equal(NavigationPosition.Menu, read.NavigationPosition);
        Assert.False(legacy.IsLegacyMode);
        Assert.Contains("\"NavigationPosition\": \"Menu\"", File.ReadAllText(Backend.SettingsFile));
    }

    [Fact]
    public async Task No_licence_means_no_user_mode_and_no_purchased_feature()
    {
        var hub = await SettingsHub();

        var permissions = await hub.Invoke<UserModeResponse>("GetUserPermissions", new UserModeRequest());

        Assert.Equal(UserModeDto.NotAllowed, permissions.UserMode);
        // Sorting both sides compares the key set with every PermissionForFeatureDto value: if the
        // response had one key fewer than the enum, the two sequences would differ in length and
        // the assertion would fail.
        Assert.Equal(Enum.GetValues<PermissionForFeatureDto>().Order(), permissions.Permissions.Keys.Order());
        // Each permission value must be false, so a single feature reported as allowed fails the
        // test.
        Assert.All(permissions.Permissions.Values, Assert.False);
    }

    [Fact]
    public async Task Database_is_created_and_updated_at_start()
    {
        var hub = await DatabaseHub();

        var current = await hub.Invoke<GetCurrentDatabaseNameResponse>("GetCurrentDatabaseName", new Request());
        var utf8 = await hub.Invoke<DatabaseOperationResponse>("CheckUtf8", new CheckDatabaseRequest { DatabaseName = Backend.DatabaseName });
        // A non-zero row count in DATABASECHANGELOG shows that schema changes were applied at
        // start, and more than ten tables in the schema is a rough check that the schema was
        // actually built.
        var changeSets = BackendProcess.MariaDb($"SELECT COUNT(*) FROM `{Backend.DatabaseName}`.DATABASECHANGELOG");
        var tables = BackendProcess.MariaDb($"SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '{Backend.DatabaseName}'");

        Assert.Equal(Backend.DatabaseName, current.Name);
        Assert.False(utf8.IsError);
        Assert.Equal(string.Empty, utf8.Message);
        Assert.True(int.Parse(changeSets) > 0);
        Assert.True(int.Parse(tables) > 10);
    }

    [Fact]
    public async Task Nations_are_stored_in_the_database_through_the_settings_hub()
    {
        var hub = await SettingsHub();

        await hub.Invoke<SaveNationResponse>("SaveNation", new SaveNationRequest { Nation = new NationDto { NocCode = "CAN", LongName = "Canada", SortCode = "CAN" } });
        var nations = await hub.Invoke<GetNationsResponse>("GetNations", new GetNationsRequest { NocCode = "CAN" });

        // Assert.Single fails when the NocCode filter returns no nation or several, and it returns
        // the only match so its LongName can be compared.
        Assert.Equal("Canada", Assert.Single(nations.Nations).LongName);
    }

    [Fact]
    public async Task DatabaseHub_creates_and_lists_databases()
    {
        var hub = await DatabaseHub();
        // The extra database gets a suffix on the shared name, and the finally block deletes it
        // even when an assertion fails, so later tests on the shared backend never see it.
        var name = Backend.DatabaseName + "_new";
        try
        {
            var created = await hub.Invoke<DatabaseOperationResponse>("CreateNewDatabaseFromCurrent", new CreateDatabaseRequest { DatabaseName = name });
            var list = await hub.Invoke<GetDatabaseNamesResponse>("GetDatabaseNames", new Request());

            Assert.False(created.IsError, created.Message);
            Assert.Contains(name, list.Names);
            Assert.Contains(Backend.DatabaseName, list.Names);
            // Creating a database from the current one is expected to leave the current selection
            // unchanged.
            Assert.Equal(Backend.DatabaseName, list.Current);
            // Finding DATABASECHANGELOG in the new database shows it received the schema and
            // change log of the current one.
            Assert.Contains("DATABASECHANGELOG", BackendProcess.MariaDb($"SHOW TABLES FROM `{name}`"));
        }
        finally
        {
            await hub.Invoke<DatabaseOperationResponse>("DeleteDatabase", new DeleteDatabaseRequest { DatabaseName = name });
        }
    }

    [Fact]
    public async Task DatabaseHub_changes_the_database()
    {
        var hub = await DatabaseHub();
        var name = Backend.DatabaseName + "_other";
        try
        {
            var changed = await hub.Invoke<DatabaseOperationResponse>("ChangeDatabase", new ChangeDatabaseRequest { DatabaseName = name });
            var current = await hub.Invoke<GetCurrentDatabaseNameResponse>("GetCurrentDatabaseName", new Request());

            Assert.False(changed.IsError, changed.Message);
            // The switch is expected to take effect at once and to be written to the settings file
            // as DbName.
            Assert.Equal(name, current.Name);
            Assert.Contains($"\"DbName\": \"{name}\"", File.ReadAllText(Backend.SettingsFile));
        }
        finally
        {
            // The original database is switched back first because deleting the current database
            // is refused, as a later test asserts; only then can the other one be deleted.
            await hub.Invoke<DatabaseOperationResponse>("ChangeDatabase", new ChangeDatabaseRequest { DatabaseName = Backend.DatabaseName });
            await hub.Invoke<DatabaseOperationResponse>("DeleteDatabase", new DeleteDatabaseRequest { DatabaseName = name });
        }
    }

    [Fact]
    public async Task DatabaseHub_backs_up_and_restores_a_database()
    {
        var hub = await DatabaseHub();
        var settings = await SettingsHub();
        // The "N" format gives 32 hex digits with no hyphens, and the first six make a short name
        // that is unlikely to clash with an earlier backup; it is requested without an extension
        // and then expected back, listed and restored, as file plus ".sql.7z".
        var file = "backup" + Guid.NewGuid().ToString("N").Substring(0, 6);
        var restored = Backend.DatabaseName + "_restored";
        // Norway is saved before the backup, so the restored database must contain a row written
        // by this very test.
        await settings.Invoke<SaveNationResponse>("SaveNation", new SaveNationRequest { Nation = new NationDto { NocCode = "NOR", LongName = "Norway", SortCode = "NOR" } });
        try
        {
            var backup = await hub.Invoke<DatabaseOperationResponse>("BackupDatabase", new BackupDatabaseRequest { FileName = file });
            var backups = await hub.Invoke<GetBackupNamesResponse>("GetBackupNames", new Request());
            var restore = await hub.Invoke<DatabaseOperationResponse>("RestoreDatabase", new RestoreDatabaseRequest { FileName = file + ".sql.7z", DatabaseName = restored });

            Assert.False(backup.IsError, backup.Message);
            Assert.Contains(file + ".sql.7z", backups.Names);
            Assert.False(restore.IsError, restore.Message);
            // Trim drops surrounding whitespace from the query output before it is compared.
            Assert.Equal("Norway", BackendProcess.MariaDb($"SELECT LongName FROM `{restored}`.Nation WHERE NocCode = 'NOR'").Trim());
        }
        finally
        {
            await hub.Invoke<DatabaseOperationResponse>("DeleteDatabase", new DeleteDatabaseRequest { DatabaseName = restored });
            File.Delete(Path.Combine(BackendProcess.AppDirectory, "Backup", file + ".sql.7z"));
        }
    }

    [Fact]
    public async Task DatabaseHub_refuses_to_delete_the_current_database()
    {
        var hub = await DatabaseHub();

        var response = await hub.Invoke<DatabaseOperationResponse>("DeleteDatabase", new DeleteDatabaseRequest { DatabaseName = Backend.DatabaseName });

        Assert.True(response.IsError);
        Assert.Equal("Cannot delete current database.", response.Message);
    }

    [Fact]
    public async Task DatabaseHub_refuses_to_delete_the_current_database_written_in_other_case()
    {
        var hub = await DatabaseHub();

        // Sending the name in upper case checks that the current-database guard compares names
        // without regard to case.
        var response = await hub.Invoke<DatabaseOperationResponse>("DeleteDatabase", new DeleteDatabaseRequest { DatabaseName = Backend.DatabaseName.ToUpperInvariant() });

        Assert.True(response.IsError);
        Assert.Equal("Cannot delete current database.", response.Message);
    }

    [Fact]
    public async Task DatabaseHub_refuses_a_database_name_that_exists()
    {
        var hub = await DatabaseHub();

        var response = await hub.Invoke<DatabaseOperationResponse>("CreateNewDatabaseFromCurrent", new CreateDatabaseRequest { DatabaseName = Backend.DatabaseName });

        Assert.True(response.IsError);
        // The refusal message must contain the name that was asked for.
        Assert.Equal($"Database name {Backend.DatabaseName} already exists.", response.Message);
    }

    [Fact]
    public async Task DatabaseHub_refuses_names_with_command_line_characters()
    {
        var hub = await DatabaseHub();

        // A percent sign in a backup file name and a double quote in a database name must each be
        // refused with its own message instead of being carried out.
        var backup = await hub.Invoke<DatabaseOperationResponse>("BackupDatabase", new BackupDatabaseRequest { FileName = "a%b" });
        var change = await hub.Invoke<DatabaseOperationResponse>("ChangeDatabase", new ChangeDatabaseRequest { DatabaseName = "a\"b" });

        Assert.Equal("Backup file name contains invalid characters.", backup.Message);
        Assert.Equal("Database name contains invalid characters.", change.Message);
    }

    [Fact]
    public async Task DatabaseHub_reports_a_missing_backup_file()
    {
        var hub = await DatabaseHub();

        var response = await hub.Invoke<DatabaseOperationResponse>("RestoreDatabase", new RestoreDatabaseRequest { FileName = "missing.sql.7z", DatabaseName = "x" });

        Assert.True(response.IsError);
        Assert.StartsWith("Restore file ", response.Message);
        // Only the start and the end of the message are fixed; whatever the backend puts between
        // them is not checked.
        Assert.EndsWith("missing.sql.7z not exists.", response.Message);
    }

    [Fact]
    public async Task An_invalid_request_is_rejected_before_the_hub_method_runs()
    {
        var hub = await SettingsHub();

        // An empty SaveElementRequest fails validation, and the client sees a HubException whose
        // message names the method.
        var error = await Assert.ThrowsAsync<HubException>(() => hub.Invoke<SaveElementResponse>("SaveElement", new SaveElementRequest()));

        Assert.Contains("SaveElement: The request is not valid.", error.Message);
    }

    [Fact]
    public async Task A_client_outside_the_hubs_list_is_forbidden()
    {
        // The connection to the database hub is still expected to succeed for this client name;
        // only the invocation is refused, so the check happens per call and not at connect time.
        await using var television = Backend.CreateClient("TVG");
        var hub = await BackendProcess.ConnectedAsync(television.GetDatabaseHub());

        var error = await Assert.ThrowsAsync<HubException>(() => hub.Invoke<GetCurrentDatabaseNameResponse>("GetCurrentDatabaseName", new Request()));

        Assert.Contains("Forbidden", error.Message);
    }

    [Fact]
    public async Task A_client_without_the_secret_is_unauthorized()
    {
        // A raw connection gives the client name UI but a wrong ClientSecret in the query string;
        // StartAsync is expected to succeed, and the first invocation fails.
        await using var connection = new HubConnectionBuilder()
            .WithUrl($"{Backend.BaseUrl}/signalr/settingsHub?Client=UI&ClientSecret=wrong")
            .AddNewtonsoftJsonProtocol()
            .Build();
        await connection.StartAsync();

        var error = await Assert.ThrowsAsync<HubException>(() => connection.InvokeAsync<LegacyModeResponse>("GetLegacyMode", new LegacyModeRequest()));

        Assert.Contains("Unauthorized.", error.Message);
    }

    [Fact]
    public async Task Pdf_upload_without_a_body_is_a_bad_request()
    {
        using var http = new HttpClient();

        // An empty byte array gives a request with no body, which must get a 400 status with a
        // plain explanation.
        var response = await http.PostAsync(Backend.BaseUrl + "/pdf/upload", new ByteArrayContent([]));

        Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("Empty request body.", await response.Content.ReadAsStringAsync());
    }
}

/// <summary>
/// This class is outside the Backend collection, so it starts and disposes a backend of its own
/// instead of using the shared fixture.
/// </summary>
public class BackendStartTests
{
    [Fact]
    public async Task Backend_reports_a_database_it_cannot_reach()
    {
        // The callback overrides DbPw in the settings before the backend starts, so it cannot log
        // in to the database.
        await using var backend = await BackendProcess.StartAsync(settings => settings["DbPw"] = "wrong");

        var page = await backend.GetAsync("/signalr/settingsHub");

        // Instead of the hub, the backend is expected to serve a page that starts with its update
        // error and includes the database's access-denied text.
        Assert.StartsWith("Could not Update Database:", page);
        Assert.Contains("Access denied", page);
    }
}
