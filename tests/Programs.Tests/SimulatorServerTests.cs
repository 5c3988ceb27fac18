using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Simulator.Models;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The simulator's TCP server (Simulator/src/Models/Server.cs), which the replay writes to. It
    /// listens on all addresses of ServerPort; here its listener is put on 127.0.0.1 and a free
    /// port before it starts. Like the simulator, the tests end with Stop, not Dispose: Dispose
    /// closes the listener under the blocked accept thread.
    /// </summary>
    public class SimulatorServerTests
    {
        private static (Server Server, int Port, BlockingCollection<string> States) StartOnLoopback()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();

            var server = new Server();
            typeof(Server).GetField("_tcpListener", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(server, new TcpListener(IPAddress.Loopback, port));
            var states = new BlockingCollection<string>();
            server.Connected += states.Add;
            server.Start();
            return (server, port, states);
        }

        private static TcpClient Connect(int port, BlockingCollection<string> states)
        {
            // The listener starts on the server's own thread, so the first tries may be refused.
            TcpClient client = null;
            for (var i = 0; client == null; i++)
            {
                var attempt = new TcpClient();
                try
                {
                    attempt.Connect(IPAddress.Loopback, port);
                    client = attempt;
                }
                catch (SocketException) when (i < 50)
                {
                    attempt.Dispose();
                    Thread.Sleep(100);
                }
            }
            string state;
            while (states.TryTake(out state, 5000) && state != "Client Connected")
            {
            }
            Assert.Equal("Client Connected", state);
            return client;
        }

        [Fact]
        public void Send_ReachesTheConnectedClientLineByLine()
        {
            var (server, port, states) = StartOnLoopback();
            using (var client = Connect(port, states))
            {
                Assert.True(server.Send("JUDGE 1 SCORE"));
                Assert.True(server.Send("ÄND"));

                var reader = new StreamReader(client.GetStream());
                Assert.Equal("JUDGE 1 SCORE", reader.ReadLine());
                // ASCII on the wire: non-ASCII characters arrive as '?'.
                Assert.Equal("?ND", reader.ReadLine());
            }
            server.Stop();
        }

        [Fact]
        public void Send_WithoutClient_ReturnsFalse()
        {
            var (server, port, states) = StartOnLoopback();
            Assert.Equal("Client Disconnected", states.Take());
            Assert.False(server.Send("nobody"));
            server.Stop();
        }

        [Fact]
        public void ClientClosing_IsReportedAndTheNextClientIsAccepted()
        {
            var (server, port, states) = StartOnLoopback();
            Connect(port, states).Close();
            string state;
            Assert.True(states.TryTake(out state, 5000));
            Assert.Equal("Client Disconnected", state);

            using (var second = Connect(port, states))
            {
                Assert.True(server.Send("again"));
                Assert.Equal("again", new StreamReader(second.GetStream()).ReadLine());
            }
            server.Stop();
        }
    }
}
