/*
 * Runs the scoring device's side of the backend end to end: a device connects to the scoring
 * interface hub, receives a map of feature flags, and then asks for event data, element groups and
 * status. ConnectAsync is the shared way in; it listens for the EnableFeatures push before the
 * connection is made. SelectSegmentAndConnectAsync adds the run segment side, which selects the
 * seeded segment and later sends locks and messages to the device. The first test builds its own
 * data from the federation server's JSON responses. The others use RunSegmentTests' seeded short
 * program or the backend's grant settings.
 */
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using LanrotroServer;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Lanrotro;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using Xunit;
using Response = ServiceContracts.Response;

namespace Backend.Tests.RunSegment;

/// <summary>
/// The hub of the outside scoring system (MelbeVex.ScoringInterface, ScoringInterfaceHub): a
/// scoring device connects as "Scoring", is told which licensed features it may show, and loads the
/// event of a segment with its start list. The segment is brought in through the federation
/// stand-in.
/// </summary>
public class ScoringInterfaceTests
{
    /// <summary>Connects the device's hub and returns it with the features the backend enables on connection.</summary>
    private static async Task<(IHubProxy Hub, Dictionary<PermissionForScoringFeatureDto, bool> Enabled)> ConnectAsync(ServiceFactory device)
    {
        // The completion source and its handler are set up before connecting, because the backend
        // pushes EnableFeatures while the connection is being handled; a handler added after
        // ConnectedAsync could miss that push.
        var features = new TaskCompletionSource<Dictionary<PermissionForScoringFeatureDto, bool>>();
        var hub = device.GetScoringInterfaceHub();
        // TrySetResult keeps only the first push. The using removes the handler when the method
        // returns, which is after the features have arrived, so later pushes are not heard here.
        using var subscription = hub.On<Dictionary<PermissionForScoringFeatureDto, bool>>("EnableFeatures", f => features.TrySetResult(f));
        await BackendProcess.ConnectedAsync(hub);
        // WaitAsync throws a TimeoutException after 30 s, so a backend that never sends
        // EnableFeatures fails the test instead of hanging it.
        return (hub, await features.Task.WaitAsync(TimeSpan.FromSeconds(30)));
    }

    /// <summary>Selects the seeded short program on the run segment hub and connects the device.</summary>
    private static async Task<(IHubProxy RunSegment, IHubProxy Device)> SelectSegmentAndConnectAsync(ServiceFactory client, ServiceFactory device)
    {
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        // The segment is selected before the device connects, so the device meets a backend that
        // already has RunSegmentTests.SegmentId selected. The run segment proxy is returned so
        // callers can keep driving that segment.
        await runSegment.Invoke<Response>("SelectSegment", new SelectSegmentRequest { SegmentId = RunSegmentTests.SegmentId });
        return (runSegment, (await ConnectAsync(device)).Hub);
    }

    [Fact]
    public async Task Scoring_device_loads_the_event_of_a_segment_and_gets_no_licensed_features()
    {
        // The federation server accepts the key "key", which reaches the backend through
        // SaveApiKey below. Each Serve call answers one path with a fixed JSON body.
        await using var federation = await LanrotroApiServer.StartAsync("key");
        federation.Serve("/api/competition", """{"CompetitionId": 7, "Name": "Cup", "ShortName": "C", "Season": "2425", "Categories": []}""");
        federation.Serve("/api/competition/categories", """
            [{"CategoryId": 8, "Name": "Senior Pairs", "CategoryType": "Pairs", "CategoryLevel": "Senior",
              "Segments": [{"SegmentId": 81, "Name": "Free Skating", "SegmentType": "FreeSkating", "OrderWithinCategory": 1, "NumberOfJudges": 3}]}]
            """);
        federation.Serve("/api/competition/people", """[{"PersonId": 70, "FirstName": "Ben", "LastName": "Ott", "MainFunctionType": "Athlete"}, {"PersonId": 71, "FirstName": "Ada", "LastName": "Ott", "MainFunctionType": "Athlete"}]""");
        // This is a single competitor entry: person 70 with registered partner 71, starting first
        // in segment 81. It becomes the one start list entry the event must show.
        federation.Serve("/api/competition/categories/8/competitors", """[{"PersonId": 70, "RegisteredPartnerPersonId": 71, "ParticipantSegmentInformations": [{"SegmentId": 81, "StartOrder": 1}]}]""");
        // Pointing LanrotroApiBaseUrl at the federation server makes the backend's import calls
        // read the bodies served above.
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = federation.BaseAddress);
        var lanrotro = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        // The imports follow the data's dependencies. The key comes first, then competition,
        // categories and people, and last the competitors of category 8, whose entry refers to
        // people 70 and 71 and to segment 81 loaded before it.
        await lanrotro.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = "key" });
        await lanrotro.Invoke<GetCompetitionResponse>("GetCompetition");
        await lanrotro.Invoke<GetCategoriesResponse>("GetCategories");
        await lanrotro.Invoke<GetPeopleResponse>("GetPeople");
        await lanrotro.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 8 });
        // The backend gives the imported segment an Id of its own, and the device asks by that Id.
        // The Id is therefore looked up through ExternalSegmentId, which holds the federation's
        // SegmentId 81 as text.
        var segmentId = int.Parse(BackendProcess.MariaDb("SELECT Id FROM `" + backend.DatabaseName + "`.Segment WHERE ExternalSegmentId = '81'").Trim());

        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);
        var (hub, enabled) = await ConnectAsync(device);
        var status = await hub.Invoke<FsmStatusDto>("GetFsmStatus");
        var eventDto = await hub.Invoke<EventDto>("GetEventInformation", segmentId);

        // This backend was started without a grant, so each of the three features comes back
        // false.
        Assert.Equal(3, enabled.Count);
        Assert.All(enabled.Values, Assert.False);
        Assert.True(status.IsMainMode);
        Assert.Equal(segmentId, eventDto.Id);
        // The event name is the category name followed by the segment name: "Senior Pairs" and
        // "Free Skating" give "Senior Pairs Free Skating".
        Assert.Equal("Senior Pairs Free Skating", eventDto.Name);
        Assert.Single(eventDto.StartList);
    }

    /// <summary>
    /// The element list imported from XML (jumps, a spin, a throw, a twist, a lift, a pair spin, a
    /// rhythm dance twizzle and a free dance lift) is read again when a segment is selected.
    /// </summary>
    [Fact]
    public async Task Scoring_device_gets_the_element_groups_of_the_imported_scale_of_values()
    {
        await using var backend = await BackendProcess.StartAsync();
        // SeedShortProgram writes the segment that SelectSegmentAndConnectAsync later selects by
        // RunSegmentTests.SegmentId.
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var settings = await BackendProcess.ConnectedAsync(client.GetSettingsHub());
        await settings.Invoke<ServiceContracts.Settings.ImportScaleOfValuesResponse>("ImportScaleOfValuesFromXml", new ServiceContracts.Athletes.ImportFromXmlRequest { ImportXml = """
            <ISUCalcFS elm_version="2627"><Element_List>
            <Element ELM_GROUP="S" ELM_SNAME="3T" ELM_SORT="3T" ELM_VAL4="4.20" /><Element ELM_GROUP="S" ELM_SNAME="4T" ELM_SORT="4T" ELM_VAL4="9.50" />
            <Element ELM_GROUP="S" ELM_SNAME="CCoSp4" ELM_SORT="CCoSp4" ELM_VAL4="3.50" /><Element ELM_GROUP="P" ELM_SNAME="3LzTh" ELM_SORT="3LzTh" ELM_VAL4="6.00" />
            <Element ELM_GROUP="P" ELM_SNAME="3Tw4" ELM_SORT="3Tw4" ELM_VAL4="6.40" /><Element ELM_GROUP="P" ELM_SNAME="5ALi4" ELM_SORT="5ALi4" ELM_VAL4="7.00" />
            <Element ELM_GROUP="P" ELM_SNAME="PCoSp4" ELM_SORT="PCoSp4" ELM_VAL4="4.50" /><Element ELM_GROUP="R" ELM_SNAME="SyTw4" ELM_SORT="SyTw4" ELM_VAL4="5.63" />
            <Element ELM_GROUP="I" ELM_SNAME="StaLi4" ELM_SORT="StaLi4" ELM_VAL4="4.50" />
            </Element_List></ISUCalcFS>
            """ });
        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);
        var (_, hub) = await SelectSegmentAndConnectAsync(client, device);

        var singles = await hub.Invoke<List<ElementGroupDto>>("GetElementGroupInformation", CategoryGroup.Singles, RunSegmentTests.SegmentId);
        var pairs = await hub.Invoke<List<ElementGroupDto>>("GetElementGroupInformation", CategoryGroup.Pairs, RunSegmentTests.SegmentId);
        var iceDance = await hub.Invoke<List<ElementGroupDto>>("GetElementGroupInformation", CategoryGroup.IceDance, RunSegmentTests.SegmentId);

        // CCoSp4 is also in the singles list but not in its jumps group, so the jumps group holds
        // only 3T and 4T, in that order.
        var jumps = Assert.Single(singles, group => group.ElementGroupType == ElementGroupType.Jumps);
        Assert.Equal(["3T", "4T"], jumps.ElementList.Select(element => element.Shortname));
        // The pairs elements are flattened across groups and then sorted, so the assert holds
        // however the backend splits or orders the pairs groups.
        Assert.Equal(["3LzTh", "3Tw4", "5ALi4", "PCoSp4"], pairs.SelectMany(group => group.ElementList).Select(element => element.Shortname).Order());
        Assert.Equal([SegmentType.Free, SegmentType.Short], iceDance.OrderBy(group => group.ElementList[0].Shortname).SelectMany(group => group.SegmentTypes));
    }

    /// <summary>The run segment screen's Lock button (RunSegmentSendLockViewModel) sends a global Lock.</summary>
    [Fact]
    public async Task A_lock_sent_from_the_run_segment_screen_locks_the_scoring_devices()
    {
        await using var backend = await BackendProcess.StartAsync();
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);
        var (runSegment, hub) = await SelectSegmentAndConnectAsync(client, device);
        // RunContinuationsAsynchronously keeps the test's continuation off the connection's
        // receive callback that completes the source.
        var locked = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        // The handler is attached before the lock is sent, so the LockScreenAll push cannot arrive
        // unheard.
        using var subscription = hub.On<bool>("LockScreenAll", value => locked.TrySetResult(value));

        // The global message carries no judge index, and the device is expected to receive true
        // through LockScreenAll.
        await runSegment.Invoke<Response>("SendJudgeExpertGlobalMessage", new JudgeExpertGlobalMessageRequest { Type = JudgeExpertMessageType.Lock });

        Assert.True(await locked.Task.WaitAsync(TimeSpan.FromSeconds(20)));
    }

    /// <summary>
    /// The judge details' "check elements" button (JudgeExpertMessageViewModel) asks one judge to
    /// check the element list. FreeTextMessage carries two arguments, which ServiceContracts'
    /// IHubProxy can't hear, so the device listens on a connection of its own.
    /// </summary>
    [Fact]
    public async Task A_judges_check_elements_request_reaches_the_scoring_devices_as_text()
    {
        await using var backend = await BackendProcess.StartAsync();
        RunSegmentTests.SeedShortProgram(backend);
        await using var client = backend.CreateClient();
        var runSegment = await BackendProcess.ConnectedAsync(client.GetRunSegmentHub());
        await runSegment.Invoke<Response>("SelectSegment", new SelectSegmentRequest { SegmentId = RunSegmentTests.SegmentId });
        // The device builds its connection to the scoring interface hub path itself. It passes the
        // client name and secret in the query string and uses the Newtonsoft JSON hub protocol.
        await using var device = new HubConnectionBuilder().WithUrl($"{backend.BaseUrl}/signalr/scoringInterfaceHub?Client=Scoring&ClientSecret=%7BCLIENT-SECRET-PLACEHOLDER%7D").AddNewtonsoftJsonProtocol().Build();
        var text = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Both arguments are joined as "judge: message", so one assert checks the judge index and
        // the text together; JudgeIndex 2 yields a string starting "2: ".
        device.On<int, string>("FreeTextMessage", (judge, message) => text.TrySetResult(judge + ": " + message));
        // The handler is registered before StartAsync, so a message sent right after the
        // connection opens is still caught.
        await device.StartAsync();
        await device.InvokeAsync<FsmStatusDto>("GetFsmStatus"); // answered once the hub's connection handling (which starts the service) has run

        await runSegment.Invoke<Response>("SendJudgeExpertMessage", new JudgeExpertMessageRequest { JudgeIndex = 2, Type = JudgeExpertMessageType.CheckElements });

        Assert.Equal("2: Please check the element list", await text.Task.WaitAsync(TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public async Task Scoring_device_is_told_which_of_the_purchased_features_it_may_show()
    {
        // The grant gives two features under UserMode.NotAllowed. ScoringExternalServices shows up
        // as ShowExternalServices and ScoringTechnicalCues as ShowTechnicalCuesGrid, while
        // component marks, which are not granted, stay false.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed,
            PermissionForFeature.ScoringExternalServices, PermissionForFeature.ScoringTechnicalCues));
        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);

        var (_, enabled) = await ConnectAsync(device);

        Assert.True(enabled[PermissionForScoringFeatureDto.ShowExternalServices]);
        Assert.False(enabled[PermissionForScoringFeatureDto.ShowComponentMarks]);
        Assert.True(enabled[PermissionForScoringFeatureDto.ShowTechnicalCuesGrid]);
    }
}
