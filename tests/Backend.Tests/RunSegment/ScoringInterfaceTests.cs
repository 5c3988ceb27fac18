using DradeZa.FigureSkating.Scoring.ServiceContracts;
using LanrotroServer;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.Extensions.Logging.Abstractions;
using ServiceContracts.Lanrotro;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.RunSegment;

/// <summary>
/// The hub of the outside scoring system (part 032, ScoringInterfaceHub): a scoring device
/// connects as "Scoring", is told which licensed features it may show, and loads the event of a
/// segment with its start list. The segment is brought in through the federation stand-in.
/// </summary>
public class ScoringInterfaceTests
{
    /// <summary>Connects the device's hub and returns it with the features the backend enables on connection.</summary>
    private static async Task<(IHubProxy Hub, Dictionary<PermissionForScoringFeatureDto, bool> Enabled)> ConnectAsync(ServiceFactory device)
    {
        var features = new TaskCompletionSource<Dictionary<PermissionForScoringFeatureDto, bool>>();
        var hub = device.GetScoringInterfaceHub();
        using var subscription = hub.On<Dictionary<PermissionForScoringFeatureDto, bool>>("EnableFeatures", f => features.TrySetResult(f));
        await BackendProcess.ConnectedAsync(hub);
        return (hub, await features.Task.WaitAsync(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public async Task Scoring_device_loads_the_event_of_a_segment_and_gets_no_licensed_features()
    {
        await using var federation = await LanrotroApiServer.StartAsync("key");
        federation.Serve("/api/competition", """{"CompetitionId": 7, "Name": "Cup", "ShortName": "C", "Season": "2425", "Categories": []}""");
        federation.Serve("/api/competition/categories", """
            [{"CategoryId": 8, "Name": "Senior Pairs", "CategoryType": "Pairs", "CategoryLevel": "Senior",
              "Segments": [{"SegmentId": 81, "Name": "Free Skating", "SegmentType": "FreeSkating", "OrderWithinCategory": 1, "NumberOfJudges": 3}]}]
            """);
        federation.Serve("/api/competition/people", """[{"PersonId": 70, "FirstName": "Ben", "LastName": "Ott", "MainFunctionType": "Athlete"}]""");
        federation.Serve("/api/competition/categories/8/competitors", """[{"PersonId": 70, "ParticipantSegmentInformations": [{"SegmentId": 81, "StartOrder": 1}]}]""");
        await using var backend = await BackendProcess.StartAsync(s => s["LanrotroApiBaseUrl"] = federation.BaseAddress);
        var lanrotro = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLanrotroHub());
        await lanrotro.Invoke<SaveApiKeyResponse>("SaveApiKey", new SaveApiKeyRequest { ApiKey = "key" });
        await lanrotro.Invoke<GetCompetitionResponse>("GetCompetition");
        await lanrotro.Invoke<GetCategoriesResponse>("GetCategories");
        await lanrotro.Invoke<GetPeopleResponse>("GetPeople");
        await lanrotro.Invoke<GetCompetitorsResponse>("GetCompetitors", new GetCompetitorsRequest { CategoryId = 8 });
        var segmentId = int.Parse(BackendProcess.MariaDb("SELECT Id FROM `" + backend.DatabaseName + "`.Segment WHERE ExternalSegmentId = '81'").Trim());

        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);
        var (hub, enabled) = await ConnectAsync(device);
        var status = await hub.Invoke<FsmStatusDto>("GetFsmStatus");
        var eventDto = await hub.Invoke<EventDto>("GetEventInformation", segmentId);

        Assert.Equal(3, enabled.Count);
        Assert.All(enabled.Values, Assert.False);
        Assert.True(status.IsMainMode);
        Assert.Equal(segmentId, eventDto.Id);
        Assert.Equal("Senior Pairs Free Skating", eventDto.Name);
        Assert.Single(eventDto.StartList);
    }

    [Fact]
    public async Task Scoring_device_is_told_which_of_the_purchased_features_it_may_show()
    {
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.NotAllowed,
            PermissionForFeature.ScoringExternalServices, PermissionForFeature.ScoringTechnicalCues));
        await using var device = new ServiceFactory(NullLoggerProvider.Instance, backend.BaseUrl, "Scoring", "Scoring", false);

        var (_, enabled) = await ConnectAsync(device);

        Assert.True(enabled[PermissionForScoringFeatureDto.ShowExternalServices]);
        Assert.False(enabled[PermissionForScoringFeatureDto.ShowComponentMarks]);
        Assert.True(enabled[PermissionForScoringFeatureDto.ShowTechnicalCuesGrid]);
    }
}
