/*
 * Drives the backend's segment rule lookup, its custom validation sets and its link to the outside
 * judging server end to end over SignalR hubs. ValidatorAndExpertTests share the "Backend"
 * collection's fixture, so each test that needs a segment gets one in a freshly named competition
 * from FreeSegmentAsync and reads its rule name back through VerificationNameAsync.
 * ExpertBackupTests start their own backend processes, because what they check depends on startup
 * settings and licence grants. ExpertServerStandIn runs the ExpertServer program as a child
 * process on a port the OS picks and records every line it prints, and the tests poll those lines
 * for connects and keep-alives.
 */
using System.Diagnostics;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Segments;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.Validator;
using Xunit;

namespace Backend.Tests.RunSegment;

/// <summary>
/// The validator (MelbeVex.Validator) and the link to the outside judging system
/// (MelbeVex.ExpertLegacy, with the stubs/ExpertServer stand-in) through ServiceContracts' client.
/// </summary>
[Collection("Backend")]
public class ValidatorAndExpertTests
{
    /// <summary>
    /// Shared by the whole "Backend" collection, so competitions, validation sets and expert
    /// settings saved here stay in the same backend and database as other tests in the collection.
    /// </summary>
    private readonly BackendFixture _fixture;

    public ValidatorAndExpertTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// Picks a hub from the fixture's client and awaits BackendProcess.ConnectedAsync on it before
    /// returning, so callers invoke on a proxy that has already been through connection.
    /// </summary>
    private Task<IHubProxy> Hub(Func<ServiceFactory, IHubProxy> get) => BackendProcess.ConnectedAsync(get(_fixture.Client));

    /// <summary>
    /// Prefixes a USE of the fixture's database so the statement hits the schema this backend
    /// reads; the output is trimmed of surrounding whitespace.
    /// </summary>
    private string Sql(string sql) => BackendProcess.MariaDb($"USE `{_fixture.Backend.DatabaseName}`; {sql}").Trim();

    /// <summary>A free skating segment of the 2026/27 season in a new competition's senior men category.</summary>
    private async Task<int> FreeSegmentAsync(string competition)
    {
        // The new competition's category becomes the parent of the segment, so each competition
        // name yields its own segment.
        var setup = await Competition.CompetitionTests.CreateCompetitionAsync(_fixture.Client, competition);
        var segments = await Hub(client => client.GetSegmentHub());
        // A Free segment with nine judges and ValidationYear.Year2627; together with the category,
        // these settings feed the rule lookup in the tests below.
        var saved = await segments.Invoke<SaveSegmentResponse>("SaveSegment", new SaveSegmentRequest
        {
            Setting = new SegmentDetailDto { ParentCategoryId = setup.Category.Id, Name = "Free Skating", ShortName = "FS", SegmentType = SegmentTypeDto.Free, NumberOfJudges = 9, StartTime = new DateTime(2026, 3, 2, 10, 0, 0), ValidationYear = ValidationYear.Year2627 }
        });
        // The database id that later SQL updates and GetSegmentRuleInfo calls key on.
        return saved.Detail.Id;
    }

    private async Task<string> VerificationNameAsync(int segmentId)
    {
        var segments = await Hub(client => client.GetSegmentHub());
        var info = await segments.Invoke<GetSegmentRuleInfoResponse>("GetSegmentRuleInfo", new SegmentRequest { Segment = new Identifier { Id = segmentId } });
        // Fails with the hub's own message instead of letting a missing name surface as a
        // confusing comparison later.
        Assert.False(info.HasErrors, info.ErrorMessage);
        return info.VerificationName;
    }

    [Fact]
    public async Task A_segment_takes_its_rule_from_the_built_in_rules_of_its_season()
    {
        var segmentId = await FreeSegmentAsync("Rule Cup");

        // The name joins category and segment names with a source tag in parentheses; the custom
        // set test expects "(CUSTOM)" in the same place.
        Assert.Equal("Senior Men Free Skating (ISU)", await VerificationNameAsync(segmentId));
    }

    /// <summary>A segment of a competition with no setting takes the newest season for its components, as its rule's timings do.</summary>
    [Fact]
    public void A_rule_without_a_competition_setting_takes_the_newest_seasons_components()
    {
        // Domain objects built in memory without a backend; the null CompetitionSetting leaves the
        // rule no season to read from the event.
        var segment = new MelbeVex.Infrastructure.DomainModel.Competition.Segment
        {
            ParentCategory = new MelbeVex.Infrastructure.DomainModel.Competition.Category { ParentEvent = new MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent { CompetitionSetting = null } }
        };
        // DefaultRule wraps the segment directly, and ComponentFactor is given a fresh instance
        // before any component is asked for.
        var rule = new MelbeVex.RunSegment.Rules.DefaultRule(segment) { ComponentFactor = new MelbeVex.RunSegment.Helpers.ComponentFactor() };

        // Only components with a positive factor count, and Assert.Equal on sequences also checks
        // their order.
        Assert.Equal(["Composition", "Presentation", "Skating Skills"], rule.GetSkatingComponentRules().Values.Where(component => component.Factor > 0).Select(component => component.Name));
        // No qualifier count is expected when the event has no setting.
        Assert.Equal(0, rule.GetNumberQualified());
    }

    /// <summary>
    /// A custom validation set is checked against the rule definition schema before it is stored;
    /// a segment set to it takes its rule from the stored set.
    /// </summary>
    [Fact]
    public async Task A_custom_validation_set_passing_the_schema_is_stored_and_applied()
    {
        var validation = await Hub(client => client.GetValidationHub());
        var segmentId = await FreeSegmentAsync("Custom Rule Cup");

        // One Year holding one ValidationFree in the rule definition namespace; Title "Club" and
        // Version "1" come back in the list below as the name "Club v1".
        var save = await validation.Invoke<Response>("SaveCustomValidation", new SaveValidationRequest
        {
            Xml = "<Validations xmlns=\"http://tempuri.org/RuleDefinition.xsd\" Title=\"Club\" Version=\"1\"><Year Value=\"2627\">"
                + "<ValidationFree Name=\"Club Free\" Category=\"Men\" Difficulty=\"Senior\"><JumpBox NoOfJumps=\"5\" /></ValidationFree></Year></Validations>"
        });
        var list = await validation.Invoke<GetValidationsResponse>("GetCustomValidations", new Request());
        // The segment is pointed at the stored set by direct SQL, not through a hub:
        // VerificationRule is set to 2 and CustomValidationName to the listed name.
        Sql($"UPDATE Segment SET VerificationRule = 2, CustomValidationName = 'Club v1' WHERE Id = {segmentId}");

        Assert.False(save.HasErrors, save.ErrorMessage);
        Assert.Contains(list.CustomValidations, v => v.Name == "Club v1");
        // The name now comes from the stored set's ValidationFree Name with the "(CUSTOM)" tag,
        // showing the rule was read from the saved XML.
        Assert.Equal("Club Free (CUSTOM)", await VerificationNameAsync(segmentId));
    }

    [Fact]
    public async Task A_custom_validation_set_outside_the_schema_is_refused()
    {
        var validation = await Hub(client => client.GetValidationHub());

        // An empty Year element with no Value attribute and no validations inside.
        var save = await validation.Invoke<Response>("SaveCustomValidation", new SaveValidationRequest
        {
            Xml = "<Validations xmlns=\"http://tempuri.org/RuleDefinition.xsd\" Title=\"Club\" Version=\"2\"><Year /></Validations>"
        });

        Assert.True(save.HasErrors);
        // Only the message prefix is fixed, so any detail the backend appends after it does not
        // break the test.
        Assert.StartsWith("Could not validate custom validation with rule definition schema", save.ErrorMessage);
    }

    /// <summary>
    /// Saving the judging system's address makes the backend's TCP client connect to it and keep
    /// the line alive with "?" (answered "!").
    /// </summary>
    [Fact]
    public async Task Saved_expert_server_address_is_connected_and_kept_alive()
    {
        // Each process listens on its own OS-chosen port; one serves as the main line and one as
        // the backup.
        using var server = ExpertServerStandIn.Start();
        using var backup = ExpertServerStandIn.Start();
        var expert = await Hub(client => client.GetExpertLegacyHub());

        // Ports travel as strings; the response echoes what was stored, and saving also makes the
        // backend connect.
        var saved = await expert.Invoke<ExpertConnectionSettingsResponse>("SaveExpertConnectionSettings", new SaveExpertConnectionSettingsRequest
        {
            Main = new ClientConnectionInformation { Address = "127.0.0.1", Port = server.Port.ToString() },
            Backup = new ClientConnectionInformation { Address = "127.0.0.1", Port = backup.Port.ToString() }
        });
        // Reading the settings back checks that the save was stored, not just echoed.
        var read = await expert.Invoke<ExpertConnectionSettingsResponse>("GetExpertConnectionSettings", new Request());

        Assert.Equal(server.Port.ToString(), saved.Main.Port);
        Assert.Equal("127.0.0.1", read.Main.Address);
        // Polls the recorded output: "CONNECTED" within 20 s, then the first "?" keep-alive within
        // 25 s; on failure the whole output is the assertion message.
        Assert.True(await server.WaitForAsync("CONNECTED", TimeSpan.FromSeconds(20)), server.Output);
        Assert.True(await server.WaitForAsync("RECV ?", TimeSpan.FromSeconds(25)), server.Output);
        // The backup line is licensed (TwoServers mode or ExpertBackup).
        Assert.False(await backup.WaitForAsync("CONNECTED", TimeSpan.Zero), backup.Output);
    }
}

/// <summary>
/// No collection attribute: each test starts its own backend, so removed settings and licence
/// grants never reach the shared fixture.
/// </summary>
public class ExpertBackupTests
{
    /// <summary>
    /// Started as users start it, the link retries the default 127.0.0.1:1008 where nothing listens;
    /// each save of the stand-in's address (after the default again) is connected and kept alive.
    /// </summary>
    [Fact]
    public async Task The_saved_address_is_kept_alive_after_refused_connects_to_the_default_address()
    {
        // Started before the backend so its port is known when the address is saved.
        using var server = ExpertServerStandIn.Start();
        // Dropping ExpertServerAddress from the settings leaves the backend on its default
        // address.
        await using var backend = await BackendProcess.StartAsync(settings => settings.Remove("ExpertServerAddress"));
        var expert = await BackendProcess.ConnectedAsync(backend.CreateClient().GetExpertLegacyHub());
        // Empty address and port leave the backup line unset in every save.
        var empty = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty };

        // Five rounds of switching, so a link that only picks up the first saved address would
        // fail by round 2.
        for (var save = 1; save <= 5; save++)
        {
            if (save > 1)
                await expert.Invoke<ExpertConnectionSettingsResponse>("SaveExpertConnectionSettings", new SaveExpertConnectionSettingsRequest { Main = new ClientConnectionInformation { Address = "127.0.0.1", Port = "1008" }, Backup = empty });
            // Baseline taken before the save; the wait below needs one more "RECV ?" than this,
            // e.g. with 2 seen after round 2, round 3 needs a third, so earlier keep-alives don't
            // count.
            var keptAlive = server.Count("RECV ?");
            await expert.Invoke<ExpertConnectionSettingsResponse>("SaveExpertConnectionSettings", new SaveExpertConnectionSettingsRequest
            {
                Main = new ClientConnectionInformation { Address = "127.0.0.1", Port = server.Port.ToString() },
                Backup = empty
            });

            // The round number in the message shows which switch failed.
            Assert.True(await server.WaitForAsync("RECV ?", TimeSpan.FromSeconds(25), keptAlive + 1), $"Save {save}:\n{server.Output}");
        }
    }

    /// <summary>Where nothing listens at the default address, the link retries after a pause, not in a tight loop.</summary>
    [Fact]
    public async Task A_refused_connect_is_retried_after_a_pause()
    {
        // Nothing listens at the default address, so every connect to the judging server is
        // refused.
        await using var backend = await BackendProcess.StartAsync(settings => settings.Remove("ExpertServerAddress"));
        var live = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLiveHub());
        var attempts = 0;
        // Each "ExpertServer" ConnectionChanged push counts as one attempt; the handler can run
        // off the test's thread, hence Interlocked.
        live.On<ServiceContracts.Publisher.ConnectionResponse>("ConnectionChanged", connection =>
        {
            if (connection.ConnectionId == "ExpertServer")
                Interlocked.Increment(ref attempts);
        });

        // A fixed four-second window in which attempts are counted.
        await Task.Delay(TimeSpan.FromSeconds(4));

        // Zero to three pushes in four seconds means the attempts are spaced out rather than
        // repeated back to back.
        Assert.InRange(attempts, 0, 3);
    }

    [Fact]
    public async Task In_the_two_servers_mode_the_saved_backup_line_is_connected_and_kept_alive()
    {
        using var backup = ExpertServerStandIn.Start();
        // TwoServers mode is granted only to this backend process.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.TwoServers));
        var expert = await BackendProcess.ConnectedAsync(backend.CreateClient().GetExpertLegacyHub());

        // The main line is left empty, so any connect the process sees can only come from the
        // backup line.
        await expert.Invoke<ExpertConnectionSettingsResponse>("SaveExpertConnectionSettings", new SaveExpertConnectionSettingsRequest
        {
            Main = new ClientConnectionInformation { Address = string.Empty, Port = string.Empty },
            Backup = new ClientConnectionInformation { Address = "127.0.0.1", Port = backup.Port.ToString() }
        });

        Assert.True(await backup.WaitForAsync("CONNECTED", TimeSpan.FromSeconds(20)), backup.Output);
        Assert.True(await backup.WaitForAsync("RECV ?", TimeSpan.FromSeconds(25)), backup.Output);
    }
}

/// <summary>The stubs/ExpertServer program, started beside the test assembly on a free port.</summary>
internal sealed class ExpertServerStandIn : IDisposable
{
    /// <summary>
    /// The ExpertServer child process, owned by this object and ended in Dispose.
    /// </summary>
    private readonly Process _process;
    /// <summary>
    /// Every printed line, in arrival order; it is filled from the output event's thread, so every
    /// read and write locks on the list itself.
    /// </summary>
    private readonly List<string> _lines = new();

    private ExpertServerStandIn(Process process)
    {
        _process = process;
    }

    /// <summary>
    /// Set once in Start from the program's "PORT n" line.
    /// </summary>
    public int Port { get; private set; }

    /// <summary>
    /// A snapshot taken under the lock, used as the failure message of the assertions.
    /// </summary>
    public string Output { get { lock (_lines) return string.Join("\n", _lines); } }

    public static ExpertServerStandIn Start()
    {
        // stdout is redirected so lines can be read and recorded, stdin so Send can write to the
        // program.
        var psi = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ExpertServer.dll"));
        psi.ArgumentList.Add("--port");
        // Port 0 lets the OS choose a free port, which the program then prints.
        psi.ArgumentList.Add("0");
        var standIn = new ExpertServerStandIn(Process.Start(psi)!);
        // Completed by the first "PORT " line; Start blocks on it.
        var port = new TaskCompletionSource<int>();
        // The handler is attached before BeginOutputReadLine so no early line, including the port
        // line, is missed.
        standIn._process.OutputDataReceived += (_, e) =>
        {
            // Null Data marks the end of the stream.
            if (e.Data == null) return;
            // TrySetResult ignores any later "PORT " lines instead of throwing; "PORT 41234"
            // yields 41234, and the line is recorded as well.
            if (e.Data.StartsWith("PORT ")) port.TrySetResult(int.Parse(e.Data.Substring("PORT ".Length)));
            lock (standIn._lines) standIn._lines.Add(e.Data);
        };
        standIn._process.BeginOutputReadLine();
        // Waits up to 30 s for the port line and fails the calling test if it never comes.
        Assert.True(port.Task.Wait(TimeSpan.FromSeconds(30)), "The ExpertServer stand-in did not start.");
        standIn.Port = port.Task.Result;
        return standIn;
    }

    /// <summary>Sends one line to the connected backend.</summary>
    public void Send(string line) => _process.StandardInput.WriteLine(line);

    /// <summary>
    /// Counts exact matches only, so a line with extra text does not count.
    /// </summary>
    public int Count(string line)
    {
        lock (_lines) return _lines.Count(l => l == line);
    }

    /// <summary>Whether the line has been printed <paramref name="times"/> times within the timeout.</summary>
    public async Task<bool> WaitForAsync(string line, TimeSpan timeout, int times = 1)
    {
        // Rechecks the count every 100 ms until the deadline: true as soon as the line has
        // appeared the given number of times, false once time runs out.
        var until = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < until)
        {
            if (Count(line) >= times) return true;
            await Task.Delay(100);
        }
        return false;
    }

    public void Dispose()
    {
        // Kills only a process that is still running and waits for it to exit before releasing the
        // handle.
        if (!_process.HasExited)
        {
            _process.Kill();
            _process.WaitForExit();
        }
        _process.Dispose();
    }
}
