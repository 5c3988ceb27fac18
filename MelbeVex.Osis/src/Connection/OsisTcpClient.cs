/*
 * Keeps two parallel TCP connections, main and backup, each configured in the constructor with the
 * same name-specific setup and the same framing characters around messages. Start runs only when
 * the Osis feature is purchased; otherwise it calls Stop. When allowed, it registers a keep-alive
 * probe per connection, routes incoming messages from both to one handler and starts both. Send
 * writes each message to both connections. Incoming messages other than the keep-alive reply go to
 * OsisInput, which must be set before messages arrive.
 */
using Castle.Core;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Osis.Connection
{
    public class OsisTcpClient : IOsisTcpClient, IStartable
    {
        private readonly ITcpClientHandler _backupConnection;
        private readonly IKeepAliveHandler _backupKeepAliveHandler;
        private readonly ITcpClientHandler _mainConnection;
        private readonly IKeepAliveHandler _mainKeepAliveHandler;
        private readonly IPermissionManagement _permissionManagement;

        public IOsisInput OsisInput { get; set; }

        public OsisTcpClient(ITcpClientHandler mainConnection, ITcpClientHandler backupConnection,
            IKeepAliveHandler mainKeepAliveHandler, IKeepAliveHandler backupKeepAliveHandler,
            IPermissionManagement permissionManagement)
        {
            _mainConnection = mainConnection;
            _mainConnection.SetConnectionName("OsisServer");
            // Characters 2 and 3 mark the start and end of each message on the stream; the backup
            // connection uses identical markers.
            _mainConnection.MessageStart = @"" + (char)2;
            _mainConnection.MessageEnd = @"" + (char)3;
            _mainConnection.ConnectionType = ConnectionType.Osis;
            _backupConnection = backupConnection;
            _backupConnection.SetConnectionName("OsisServerBackup");
            _backupConnection.MessageStart = @"" + (char)2;
            _backupConnection.MessageEnd = @"" + (char)3;
            _backupConnection.ConnectionType = ConnectionType.Osis;
            _mainKeepAliveHandler = mainKeepAliveHandler;
            _backupKeepAliveHandler = backupKeepAliveHandler;
            _permissionManagement = permissionManagement;
        }

        public void Send(string message)
        {
            // Every message goes to both connections, main first.
            _mainConnection.Send(message);
            _backupConnection.Send(message);
        }

        public void Start()
        {
            if (!_permissionManagement.IsFeaturePurchased(PermissionForFeature.Osis))
            {
                // Without the purchased feature nothing is registered or started, and both
                // connections and keep-alives are stopped.
                Stop();
                return;
            }

            // Every 10 000 ms "?" is sent and "!" is expected back, with ReTry set to 3.
            _mainKeepAliveHandler.Register(new KeepAliveDto
            {
                Interval = 10 * 1000,
                SendingMessage = "?",
                ReceivingMessage = "!",
                ReTry = 3,
                TcpClientHandler = _mainConnection
            });

            _backupKeepAliveHandler.Register(new KeepAliveDto
            {
                Interval = 10 * 1000,
                SendingMessage = "?",
                ReceivingMessage = "!",
                ReTry = 3,
                TcpClientHandler = _backupConnection
            });

            _mainConnection.MessageReceived += ConnectionMainOnMessageReceived;
            // Both connections share one handler, so only the sender argument tells them apart.
            _backupConnection.MessageReceived += ConnectionMainOnMessageReceived;
            _mainConnection.Start();
            _backupConnection.Start();
        }

        public void Stop()
        {
            _mainConnection.Stop();
            _mainKeepAliveHandler.Unregister();
            _backupConnection.Stop();
            _backupKeepAliveHandler.Unregister();
        }

        private void ConnectionMainOnMessageReceived(object sender, MessageReceivedEventArgs eventArgs)
        {
            // "!" is the keep-alive reply configured in Start and is filtered out so it never
            // reaches OsisInput.
            if (!eventArgs.ReceivedMessage.Equals("!"))
            {
                OsisInput.MessageToOsis(eventArgs.ReceivedMessage);
            }
        }
    }
}
