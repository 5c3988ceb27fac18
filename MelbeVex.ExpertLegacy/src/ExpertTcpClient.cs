/*
 * Connects the program to an expert server over a main TCP connection and, when permission allows,
 * a backup connection. Both connections end each message with CRLF and send every received line to
 * the input's MessageFromExpert. The input gets WriteToExpert as its outgoing path, which sends
 * each message to the main connection and, when enabled, to the backup. Start must run after
 * construction to open the connections and register keep-alive probes. Stop deactivates the output
 * and closes both connections.
 */
using System;
using Castle.Core;
using MelbeVex.ExpertLegacy.Interfaces;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.ExpertLegacy
{
  public class ExpertTcpClient : IExpertTcpClient, IStartable
  {
    private readonly ITcpClientHandler _backupConnection;
    private readonly IKeepAliveHandler _backupKeepAliveHandler;
    private readonly IExpertInput _expertInput;
    private readonly IExpertOutPut _expertOutput;
    private readonly ITcpClientHandler _mainConnection;
    private readonly IKeepAliveHandler _mainKeepAliveHandler;
    private readonly IPermissionManagement _permissionManagement;

    public ExpertTcpClient(ITcpClientHandler mainConnection, ITcpClientHandler backupConnection, IExpertInput expertInput, IExpertOutPut expertOutput, IKeepAliveHandler mainKeepAliveHandler, IKeepAliveHandler backupKeepAliveHandler, IPermissionManagement permissionManagement)
    {
      _mainConnection = mainConnection;
      _permissionManagement = permissionManagement;
      _mainConnection.SetConnectionName("ExpertServer");
      _mainConnection.MessageStart = string.Empty;
      _mainConnection.MessageEnd = "\r\n";
      _mainConnection.ConnectionType = ConnectionType.Expert;
      _mainConnection.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
      _mainConnection.UseUtf8Encoding = false;
      // The permission is checked here at construction, and _backupConnection stays null when it
      // fails; StopBackup allows for that.
      if (IsBackupConnectionEnabled())
      {
        _backupConnection = backupConnection;
        _backupConnection.SetConnectionName("ExpertServerBackup");
        _backupConnection.MessageStart = string.Empty;
        _backupConnection.MessageEnd = "\r\n";
        _backupConnection.ConnectionType = ConnectionType.Expert;
        _backupConnection.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        _backupConnection.UseUtf8Encoding = false;
      }
      _expertInput = expertInput;
      // Hands WriteToExpert to the input as its sink, so messages from the input reach the
      // connections through this class.
      _expertInput.MessageToExpert(new Action<string>(WriteToExpert));
      _expertOutput = expertOutput;
      // Passing this gives the output the client; Stop calls Deactivate before closing the
      // connections.
      _expertOutput.Activate(this);
      _mainKeepAliveHandler = mainKeepAliveHandler;
      _backupKeepAliveHandler = backupKeepAliveHandler;
    }

    public void Start()
    {
      _mainConnection.Start();

      // Main probe: sends "?" at an interval of 10000 and expects "!", with 3 retries, while the
      // backup below gets 5 retries.
      _mainKeepAliveHandler.Register(new KeepAliveDto
      { 
        Interval = 10000,
        SendingMessage = "?",
        ReceivingMessage = "!",
        ReTry = 3,
        TcpClientHandler = _mainConnection
      });

      // The permission is checked again at start; when it is off, the backup is stopped and
      // unregistered instead of started.
      if (!IsBackupConnectionEnabled())
      {
        StopBackup();
        return;
      }
      _backupConnection.Start();
      _backupKeepAliveHandler.Register(new KeepAliveDto
      {
        Interval = 10000,
        SendingMessage = "?",
        ReceivingMessage = "!",
        ReTry = 5,
        TcpClientHandler = _backupConnection
      });
    }

    public void Stop()
    {
      _expertOutput.Deactivate();
      StopMain();
      StopBackup();
    }

    public void WriteToExpert(string message)
    {
      _mainConnection.Send(message);
      if (IsBackupConnectionEnabled())
      {
        _backupConnection.Send(message);
      }
    }

    private bool IsBackupConnectionEnabled()
    {
      // The backup is on in two-server mode or when the backup feature is purchased.
      return _permissionManagement.GetUserMode() == UserMode.TwoServers ||
             _permissionManagement.IsFeaturePurchased(PermissionForFeature.ExpertBackup);
    }

    /// <summary>
    /// Both connections share this handler, so the input gets lines from either without knowing
    /// which one sent them.
    /// </summary>
    private void OnMessageReceived(object sender, MessageReceivedEventArgs eventArgs)
    {
      _expertInput.MessageFromExpert(eventArgs.ReceivedMessage);
    }

    /// <summary>
    /// The null checks cover a backup connection that was never assigned in the constructor.
    /// </summary>
    private void StopBackup()
    {
      if (_backupConnection != null)
      {
        _backupConnection?.Stop();
      }

      if (_backupKeepAliveHandler != null)
      {
        _backupKeepAliveHandler?.Unregister();
      }
    }

    private void StopMain()
    {
      _mainConnection.Stop();
      _mainKeepAliveHandler.Unregister();
    }
  }
}
