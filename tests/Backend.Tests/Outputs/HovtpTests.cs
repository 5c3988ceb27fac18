/*
 * Checks the HTTP outputs by saving receiver settings through HovtpHub against local Receiver
 * instances that record incoming requests. An endpoint of "hovtp" gets keep-alive POSTs, while
 * "api/results" is polled with GETs on its status path and its state is pushed to hub clients. The
 * shared fixture has neither the Free mode nor the GreenroomSocialXData feature, so it keeps one
 * receiver. HovtpLicensedTests start their own backends with one of those grants to check several
 * receivers.
 */
using HovtpServer;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The HTTP outputs (MelbeVex.Hovtp) through HovtpHub, against the receiver stand-in in
/// stubs/HovtpServer.
/// </summary>
[Collection("Backend")]
public class HovtpTests
{
    private readonly BackendFixture _fixture;

    public HovtpTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    /// <summary>
    /// Connects a new hub proxy on every call.
    /// </summary>
    private Task<IHubProxy> Hub() => BackendProcess.ConnectedAsync(_fixture.Client.GetHovtpHub());

    /// <summary>
    /// Builds one enabled connection to a loopback receiver on its own port. HovtpLicensedTests
    /// reuse it, and the endpoint argument selects keep-alive or polling.
    /// </summary>
    internal static SettingDto Setting(Receiver receiver, string endPoint) => new()
    {
        ConnectionName = "Arena",
        EndPointExtension = endPoint,
        IpAddress = "127.0.0.1",
        Port = receiver.Port.ToString(),
        UseConnection = true
    };

    [Fact]
    public async Task A_saved_hovtp_receiver_is_connected_with_a_keep_alive()
    {
        using var receiver = new Receiver();
        var hub = await Hub();

        var saved = await hub.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest { SaveSettingDtoList = [Setting(receiver, "hovtp")] });

        // Returns the first request whose KeepAlive header is "true", or null after 10 s.
        var keepAlive = await receiver.WaitForAsync(r => r.Headers["KeepAlive"] == "true", TimeSpan.FromSeconds(10));
        Assert.NotNull(keepAlive);
        Assert.Equal("POST", keepAlive.Method);
        Assert.Equal("/hovtp", keepAlive.Path);
        Assert.Equal("FSK", keepAlive.Headers["Discipline"]);
        Assert.Equal("ODF", keepAlive.Headers["DataFormat"]);
        Assert.Equal(receiver.Port.ToString(), Assert.Single(saved.SaveSettingDtoList).Port);
        // The settings file stores the receiver under "Hovtp1" as name;endpoint;address;port.
        Assert.Contains("\"Hovtp1\": \"Arena;hovtp;127.0.0.1;" + receiver.Port, File.ReadAllText(_fixture.Backend.SettingsFile));
    }

    /// <summary>More receivers are licensed: the Free user mode or the GreenroomSocialXData feature.</summary>
    [Fact]
    public async Task Without_a_licence_only_the_first_saved_receiver_is_kept()
    {
        using var first = new Receiver();
        using var second = new Receiver();
        var hub = await Hub();

        var saved = await hub.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest { SaveSettingDtoList = [Setting(first, "hovtp"), Setting(second, "hovtp")] });

        // Two receivers are sent and exactly one comes back: the first in list order.
        Assert.Equal(first.Port.ToString(), Assert.Single(saved.SaveSettingDtoList).Port);
    }

    [Fact]
    public async Task A_rest_receiver_is_polled_and_its_state_is_pushed_to_the_clients()
    {
        using var receiver = new Receiver();
        var hub = await Hub();
        var pushed = new TaskCompletionSource<ConnectionStateDto>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Earlier states are skipped; only the first Connected state completes the source.
        hub.On<ConnectionStateDto>("UpdateConnectionsState", state =>
        {
            if (state.ConnectionState == ConnectionState.Connected)
                pushed.TrySetResult(state);
        });

        var saved = await hub.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest { SaveSettingDtoList = [Setting(receiver, "api/results")] });

        var state = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal(Assert.Single(saved.SaveSettingDtoList).Id, state.Id);
        // The poll path is the endpoint with "/status" appended, here "/api/results/status".
        Assert.Contains(receiver.Requests, r => r.Method == "GET" && r.Path == "/api/results/status");
    }
}

public class HovtpLicensedTests
{
    [Theory]
    [InlineData(UserMode.Free)]
    [InlineData(UserMode.NotAllowed, PermissionForFeature.GreenroomSocialXData)]
    public async Task With_the_free_mode_or_the_greenroom_feature_every_saved_receiver_is_connected(UserMode mode, params PermissionForFeature[] features)
    {
        using var first = new Receiver();
        using var second = new Receiver();
        // Free mode passes no features, while the second case relies on the feature alone under
        // NotAllowed.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(mode, features));
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetHovtpHub());

        var saved = await hub.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [HovtpTests.Setting(first, "hovtp"), HovtpTests.Setting(second, "hovtp")]
        });

        Assert.Equal(2, saved.SaveSettingDtoList.Count);
        Assert.NotNull(await first.WaitForAsync(r => r.Headers["KeepAlive"] == "true", TimeSpan.FromSeconds(10)));
        Assert.NotNull(await second.WaitForAsync(r => r.Headers["KeepAlive"] == "true", TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public async Task After_one_rest_receiver_is_disconnected_the_other_is_still_polled()
    {
        using var first = new Receiver();
        using var second = new Receiver();
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Free));
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetHovtpHub());
        var saved = await hub.Invoke<SaveHovtpSettingResponse>("SaveHovtpSettings", new SaveHovtpSettingRequest
        {
            SaveSettingDtoList = [HovtpTests.Setting(first, "api/results"), HovtpTests.Setting(second, "api/results")]
        });
        // Waits until the second receiver is polled, so the count taken after the disconnect is a
        // real baseline.
        Assert.NotNull(await second.WaitForAsync(r => r.Path == "/api/results/status", TimeSpan.FromSeconds(20)));

        // Finds the first receiver's id by its port, so the order of the returned list does not
        // matter.
        await hub.Invoke<DisconnectClientResponse>("DisconnectClient", new DisconnectClientRequest { Id = saved.SaveSettingDtoList.Single(s => s.Port == first.Port.ToString()).Id });
        var polls = second.Requests.Count(r => r.Path == "/api/results/status");

        // The predicate ignores the request it is given and recounts polls. It passes once a new
        // poll arrives after the disconnect, within 15 s.
        Assert.NotNull(await second.WaitForAsync(_ => second.Requests.Count(r => r.Path == "/api/results/status") > polls, TimeSpan.FromSeconds(15)));
    }
}
