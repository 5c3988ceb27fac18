/*
 * Mirrors every feed message to a main and a backup TCP connection. The constructor names both
 * handlers and gives them the same framing, connection type and non-UTF-8 encoding. Start, called
 * by the container as an IStartable, opens both links and registers a keep-alive for each; Stop
 * closes and unregisters them.
 */
using Castle.Core;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Welvitor.WelvitorHandling;

public class WelvitorTcpClient : IWelvitorTcpClient, IStartable
{
    private readonly IKeepAliveHandler _backupKeepAliveHandler;
    private readonly ITcpClientHandler _connectionBackup;
    private readonly ITcpClientHandler _connectionMain;
    private readonly IKeepAliveHandler _mainKeepAliveHandler;
    private readonly IPermissionManagement _permissionManagement;

    public WelvitorTcpClient(ITcpClientHandler main, ITcpClientHandler connectionBackup, IKeepAliveHandler mainKeepAliveHandler,
        IKeepAliveHandler backupKeepAliveHandler, IPermissionManagement permissionManagement)
    {
        _connectionMain = main;
        _connectionMain.SetConnectionName("WelvitorServer");
        // Each message is wrapped in the ASCII start-of-text and end-of-text control characters.
        _connectionMain.MessageStart = "\u0002";
        _connectionMain.MessageEnd = "\u0003";
        _connectionMain.ConnectionType = ConnectionType.Welvitor;
        _connectionMain.UseUtf8Encoding = false;

        _connectionBackup = connectionBackup;
        _connectionBackup.SetConnectionName("WelvitorServerBackup");
        _connectionBackup.MessageStart = "\u0002";
        _connectionBackup.MessageEnd = "\u0003";
        _connectionBackup.ConnectionType = ConnectionType.Welvitor;
        _connectionBackup.UseUtf8Encoding = false;

        _mainKeepAliveHandler = mainKeepAliveHandler;
        _backupKeepAliveHandler = backupKeepAliveHandler;
        _permissionManagement = permissionManagement;
    }

    public void Send(string message)
    {
        // Both links get every message, main first, with no choice made between them.
        _connectionMain.Send(message);
        _connectionBackup.Send(message);
    }

    public void Start()
    {
        // Without the Welvitor feature both links are stopped and no keep-alive is registered.
        if (!_permissionManagement.IsFeaturePurchased(PermissionForFeature.Welvitor))
        {
            Stop();
            return;
        }

        _connectionMain.Start();
        // 0x2710 is 10000 in the handler's interval unit. "?" is sent and "!" is expected back,
        // with 3 retries.
        _mainKeepAliveHandler.Register(new KeepAliveDto
        {
            Interval = 0x2710,
            SendingMessage = "?",
            ReceivingMessage = "!",
            ReTry = 3,
            TcpClientHandler = _connectionMain
        });
        // The backup link gets its own handler and an identical keep-alive, so each link is
        // monitored separately.
        _connectionBackup.Start();
        _backupKeepAliveHandler.Register(new KeepAliveDto
        {
            Interval = 0x2710,
            SendingMessage = "?",
            ReceivingMessage = "!",
            ReTry = 3,
            TcpClientHandler = _connectionBackup
        });
    }

    /// <summary>
    /// This also runs from Start when the feature is missing, so it can run on links that were
    /// never started.
    /// </summary>
    public void Stop()
    {
        _connectionMain.Stop();
        _mainKeepAliveHandler.Unregister();
        _connectionBackup.Stop();
        _backupKeepAliveHandler.Unregister();
    }
}
