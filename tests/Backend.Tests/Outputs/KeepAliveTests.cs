/*
 * Wires a real TcpClientHandler to a loopback listener that answers each read with "pong\n",
 * registers the handler with KeepAliveHandler, and checks after a second that the last
 * KeepAliveChanged status is alive while MessageReceived stayed empty. The settings, connection
 * handling and logger are all DispatchProxy instances of StandIn.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using Prism.Events;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The keep-alive check (MelbeVex.Infrastructure's KeepAliveHandler) on a real TcpClientHandler
/// talking to a listener here that answers every ping.
/// </summary>
public class KeepAliveTests
{
    /// <summary>Stand-in of the settings, connection list and logger: only the settings answer.</summary>
    public class StandIn : DispatchProxy
    {
        /// <summary>
        /// DispatchProxy.Create builds the instance itself, so the port is set afterwards through a
        /// field.
        /// </summary>
        public int Port;

        /// <summary>
        /// Any other member answers null.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) =>
            method!.Name == "GetConnectionSettings" ? new ClientConnectionInformation { Address = "127.0.0.1", Port = Port.ToString() } : null;
    }

    [Fact]
    public async Task In_test_mode_answered_pings_keep_the_link_alive_while_other_subscribers_see_nothing()
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Accepts a single client and answers every read with pong whatever it received, until the
        // peer closes.
        _ = Task.Run(async () =>
        {
            using var peer = await listener.AcceptTcpClientAsync();
            var buffer = new byte[64];
            while (await peer.GetStream().ReadAsync(buffer) > 0)
                await peer.GetStream().WriteAsync("pong\n"u8.ToArray());
        });
        var events = new EventAggregator();
        var settings = DispatchProxy.Create<IConnectionSettingObtainer, StandIn>();
        ((StandIn)(object)settings).Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // An empty MessageStart and a "\n" MessageEnd match the listener's "pong\n" framing.
        var client = new TcpClientHandler(settings, events, DispatchProxy.Create<IConnectionHandling, StandIn>())
            { Logger = DispatchProxy.Create<ILoggingWrapper, StandIn>(), MessageStart = "", MessageEnd = "\n" };
        var others = new List<string>();
        client.MessageReceived += (_, e) => others.Add(e.ReceivedMessage);
        KeepAliveStatus? latest = null;
        // Passing true keeps a strong reference to the lambda, so the subscription is not dropped
        // by garbage collection.
        events.GetEvent<KeepAliveChanged>().Subscribe(status => latest = status, true);
        // Published before Start, so test mode is already on when pinging begins.
        events.GetEvent<TestModeChanged>().Publish(new TestModeStatus { IsTestMode = true });

        client.Start();
        var keepAlive = new KeepAliveHandler(events);
        // A 100 ms interval within the 1000 ms wait allows about ten pings.
        keepAlive.Register(new KeepAliveDto { TcpClientHandler = client, Interval = 100, ReTry = 2, SendingMessage = "ping", ReceivingMessage = "pong" });
        await Task.Delay(1000);
        keepAlive.Unregister();
        client.Stop();

        // A null latest, meaning no status was ever published, also fails this assertion.
        Assert.True(latest?.IsAlive);
        Assert.Empty(others);
    }
}
