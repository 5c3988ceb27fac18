/*
 * Keeps one TCP link to a configured device. Start reads the settings and begins an asynchronous
 * connect; ConnectCallback starts the read loop, and ReadCallback buffers text that ParseMessage
 * cuts into frames at MessageEnd, raising MessageReceived for each. Send frames outgoing text but
 * normally sends only when this instance is main and not in test mode, flags that arrive as
 * events. Link state is reported to IConnectionHandling, reconnects run Stop then Start under
 * _connectLock, and callbacks compare their client with _client to ignore a replaced connection.
 */
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Exception;
using Prism.Events;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Publisher;

namespace MelbeVex.Infrastructure.Common.Connections;

public class TcpClientHandler : ITcpClientHandler
{
    /// <summary>
    /// Milliseconds to wait after a failed connect before retrying, so 3000 gives a three-second
    /// pause.
    /// </summary>
    private const int RECONNECT_DELAY = 3000;
    private readonly IConnectionHandling _connectionHandling;
    private readonly ConnectionResponse _connectionResponse;
    private readonly IConnectionSettingObtainer _connectionSettingObtainer;
    /// <summary>
    /// Serialises Reconnect with the delayed retry in ConnectCallback, so their Stop and
    /// ConnectToServer steps on the shared _client do not interleave.
    /// </summary>
    private readonly object _connectLock = new();

    /// <summary>
    /// Receive buffer for the pending read. ConnectCallback sizes it to the client's
    /// ReceiveBufferSize, and ReadCallback allocates a new one after each read.
    /// </summary>
    private byte[] _buffer;
    private TcpClient _client;
    private ClientConnectionInformation _connectionInformation;
    private bool _isTestMode;
    /// <summary>
    /// Set by Start; until then HandleConnectionChanged ignores settings changes.
    /// </summary>
    private bool _isStarted;
    public IConfigurationHelper? ConfigurationHelper { get; set; }
    /// <summary>
    /// Read from the response, which only SetConnectionName assigns; it labels the log lines and
    /// the reported connection.
    /// </summary>
    public string ConnectionId => _connectionResponse.ConnectionId;
    public ConnectionType ConnectionType { get; set; }
    public bool IsMain { get; set; }
    public ILoggingWrapper Logger { get; set; }
    public string MessageEnd { get; set; }
    public string MessageStart { get; set; }
    /// <summary>
    /// When false, outgoing text uses Windows code page 1252. Incoming bytes are decoded as ASCII
    /// in ReadCallback either way.
    /// </summary>
    public bool UseUtf8Encoding { get; set; } = true;

    public TcpClientHandler(IConnectionSettingObtainer connectionSettingObtainer, IEventAggregator eventAggregator,
        IConnectionHandling connectionHandling)
    {
        _connectionSettingObtainer = connectionSettingObtainer;
        _connectionHandling = connectionHandling;


        // Settings changes are handled on a background thread. The main/backup and test-mode flags
        // update on the publishing thread.
        eventAggregator.GetEvent<ConnectionSettingsChanged>().Subscribe(this.HandleConnectionChanged, ThreadOption.BackgroundThread);
        eventAggregator.GetEvent<MainBackupChanged>().Subscribe(this.MainBackupChanged);
        eventAggregator.GetEvent<TestModeChanged>().Subscribe(this.OnTestModeChanged);

        // One response object lives as long as the handler and is changed in place. Each
        // AddOrUpdate therefore reports the same instance with its current Connected, name and
        // endpoint values.
        _connectionResponse = new ConnectionResponse
        {
            Type = ConnectionTypeDto.Tcp,
            InternalIds = new List<string>(),
            Ips = new List<string>(),
            Ports = new List<string>()
        };
    }

    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    public void Send(string message)
    {
        // Reads _client once, so a concurrent Stop that clears the field cannot swap the client
        // between the check and the write.
        var client = _client;

        if (client is not { Connected: true })
        {
            return;
        }

        // Ordinary messages go out only from the main instance outside test mode.
        var send = IsMain && !_isTestMode;

        // Text from KeepAliveHandler begins with the marker. It is sent regardless of the flags,
        // and dropping the first character removes the marker.
        if (message.Contains(KeepAliveHandler.KeepAliveMarker))
        {
            send = true;
            message = message.Substring(1);
        }

        if (!send)
        {
            return;
        }

        try
        {
            // The frame is MessageStart, message, MessageEnd; with start "[" and end "]", the
            // message "A" goes out as "[A]".
            var bytes = UseUtf8Encoding
                ? Encoding.UTF8.GetBytes(MessageStart + message + MessageEnd)
                : Encoding.GetEncoding(1252).GetBytes(MessageStart + message + MessageEnd);

            var networkStream = client.GetStream();
            // The write completes asynchronously. The stream is passed as state so
            // SendDataCallback can end the write, and failures of the write itself are logged
            // there, not in the catch below.
            networkStream.BeginWrite(bytes, 0, bytes.Length, this.SendDataCallback, networkStream);

            // A message of exactly "?" is sent but left out of the output log.
            if (!message.Equals("?"))
            {
                Logger.OutputMessage(ConnectionId + "->" + message);
            }
        }
        catch (System.Exception ex)
        {
            Logger.Error(ex, "Could not Send message to " + ConnectionId + ": " + ex.Message);
        }
    }

    public void SetConnectionName(string name)
    {
        // The name goes to the obtainer before its settings are read. It also becomes both Name
        // and ConnectionId of the reported response.
        _connectionSettingObtainer.SettingName = name;
        _connectionInformation = _connectionSettingObtainer.GetConnectionSettings();

        _connectionResponse.Name = name;
        _connectionResponse.ConnectionId = name;

        SetPortAndIpInResponse();
    }

    /// <summary>
    /// Unlike Reconnect, this does not take _connectLock. Settings are re-read on each call, so
    /// endpoint changes take effect on the next connect.
    /// </summary>
    public void Start()
    {
        _isStarted = true;
        _connectionInformation = _connectionSettingObtainer.GetConnectionSettings();
        SetPortAndIpInResponse();
        ConnectToServer();
    }

    public void Stop()
    {
        // The disconnect is reported only if the response was marked connected, so repeated Stop
        // calls report it once.
        if (_connectionResponse.Connected)
        {
            _connectionResponse.Connected = false;
            _connectionHandling.AddOrUpdate(_connectionResponse);
        }

        if (_client != null)
        {
            if (_client.Connected)
            {
                _client.GetStream().Close();
            }

            _client.Close();
            // Clearing the field makes the old client's pending callbacks fail their
            // ReferenceEquals check and makes Send return early.
            _client = null;
        }
    }

    protected virtual void OnMessageReceived(string message)
    {
        // A message of exactly "!" is delivered but not written to the input log.
        if (!message.Equals("!"))
        {
            Logger.InputMessage(ConnectionId + "<-" + message);
        }

        // Test mode still logs input but hides it from every subscriber except the keep-alive reply
        // check, so a healthy link is not reported dead.
        if (_isTestMode)
        {
            // Only handlers whose target is a KeepAliveHandler are invoked. With no subscribers,
            // the empty collection skips the loop.
            foreach (var handler in MessageReceived?.GetInvocationList().Where(h => h.Target is KeepAliveHandler) ?? [])
            {
                ((EventHandler<MessageReceivedEventArgs>)handler).Invoke(this, new MessageReceivedEventArgs(message));
            }

            return;
        }

        MessageReceived?.Invoke(this, new MessageReceivedEventArgs(message));
    }

    private void ConnectCallback(IAsyncResult? ar)
    {
        // The client given to BeginConnect comes back as the async state. That lets the check
        // below tell the current connect from one that Stop or Reconnect has replaced.
        var client = (TcpClient?)ar?.AsyncState;

        try
        {
            if (!ReferenceEquals(_client, client))
                return;   // OLD CONNECTION → IGNORE

            if (client == null)
                return;

            // EndConnect throws SocketException when the connect failed, which leads to the
            // delayed retry below.
            client.EndConnect(ar!);

            var networkStream = client.GetStream();
            Logger.Info("Connected to " + ConnectionId);

            _buffer = new byte[client.ReceiveBufferSize];
            // BufferHelper carries the stream and a text builder through the read loop; the
            // builder holds any unfinished frame between reads.
            networkStream.BeginRead(_buffer, 0, _buffer.Length, this.ReadCallback, new BufferHelper(networkStream));

            // Connected is reported only once the read loop is running.
            _connectionResponse.Connected = true;
            _connectionHandling.AddOrUpdate(_connectionResponse);
        }
        catch (SocketException)
        {
            // A failed connect is retried after a pause, so an unreachable device is not retried
            // in a tight loop. The failed client is closed first, so no socket is left behind; a
            // client that Reconnect has replaced or Stop has dropped meanwhile is not retried.
            client?.Close();
            // The continuation runs on a thread-pool thread and takes the same lock as Reconnect
            // before replacing the client.
            Task.Delay(RECONNECT_DELAY).ContinueWith(_ =>
            {
                lock (_connectLock)
                {
                    if (!ReferenceEquals(_client, client))
                        return;
                    Stop();
                    ConnectToServer();
                }
            });
        }
        catch (System.Exception exception)
        {
            // Any other failure stops the current client without a retry and is logged.
            lock (_connectLock)
            {
                if (ReferenceEquals(_client, client))
                    Stop();
            }
            Logger.Error(exception, exception.Message);
        }
    }

    private void ConnectToServer()
    {
        try
        {
            // With no address, the connection is removed from the handling list and no connect is
            // tried. A missing port only logs and returns, so the entry stays listed.
            if (string.IsNullOrEmpty(_connectionInformation.Address))
            {
                var connectionToRemove = new ConnectionResponse
                {
                    Name = ConnectionId,
                    ConnectionId = ConnectionId
                };

                _connectionHandling.RemoveConnection(connectionToRemove);
                Logger.Info("Could not connect to " + ConnectionId + ". No Address is Set. Shutting Down");

                return;
            }

            if (string.IsNullOrEmpty(_connectionInformation.Port))
            {
                Logger.Info("Could not connect to " + ConnectionId + ". No Port is Set. Shutting Down");
                return;
            }

            // The response is reported before connecting, so the link is listed while still
            // unconnected.
            _connectionHandling.AddOrUpdate(_connectionResponse);

            // Only IPv4 is used. _client is set before BeginConnect so ConnectCallback finds its
            // own client current. A non-numeric port makes Convert.ToInt32 throw, and the catch
            // turns that into Stop and a log entry, with no retry.
            _client = new TcpClient(AddressFamily.InterNetwork);
            _client.BeginConnect(_connectionInformation.Address, Convert.ToInt32(_connectionInformation.Port),
                this.ConnectCallback, _client);
        }
        catch (System.Exception ex)
        {
            Stop();
            Logger.Error(ex, ex.Message);
        }
    }

    private void HandleConnectionChanged(ConnectionType connection)
    {
        // Only a link its owner started (past the owner's licence check) is reconnected.
        if (connection != ConnectionType || !_isStarted)
        {
            return;
        }

        Logger.Info(ConnectionId + " Connection Changed. Restarting Connection");
        // Settings are read here and read again by Start inside Reconnect.
        _connectionInformation = _connectionSettingObtainer.GetConnectionSettings();

        this.Reconnect();
    }

    private void MainBackupChanged(bool isMain)
    {
        // Send reads IsMain on every call, so a switch applies from the next message.
        IsMain = isMain;
    }

    private void OnTestModeChanged(ServiceContracts.Settings.TestModeStatus status)
    {
        // The flag affects both Send and which subscribers OnMessageReceived reaches.
        _isTestMode = status.IsTestMode;
    }

    /// <summary>
    /// Raises one message per complete frame and returns the unfinished tail. With MessageStart
    /// "&lt;" and MessageEnd "&gt;", the text "&lt;A&gt;&lt;B" raises "A" and leaves "&lt;B";
    /// IndexOf then returns -1 and ends the loop, and ReadCallback keeps "&lt;B" for the next read.
    /// </summary>
    private string ParseMessage(string completeMessage)
    {
        var messageBuffer = completeMessage;
        var endIndex = messageBuffer?.IndexOf(MessageEnd, StringComparison.Ordinal) ?? 0;

        while (endIndex >= 0)
        {
            // TrimStart and TrimEnd strip any run of the given characters, not the exact start and
            // end sequences, so those characters also vanish from the edges of the payload.
            var message = messageBuffer
                ?.Substring(0, endIndex + MessageEnd.Length)
                .TrimStart(MessageStart.ToCharArray())
                .TrimEnd(MessageEnd.ToCharArray());

            // Each frame runs its subscribers in its own try, so one failing handler does not stop
            // the frames after it. A locked competitor result is logged as info rather than as an
            // error.
            try
            {
                OnMessageReceived(message);
            }
            catch (CompetitorResultAlreadyLocked)
            {
                Logger.Info("Expert tried to Input invalid Message after Finished Scoring. Message: " + message);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, $"{exception.Message} {Environment.NewLine} {exception.StackTrace}");
            }

            messageBuffer = messageBuffer?.Substring(endIndex + MessageEnd.Length);
            endIndex = messageBuffer?.IndexOf(MessageEnd, StringComparison.Ordinal) ?? 0;
        }

        return messageBuffer;
    }

    private void ReadCallback(IAsyncResult? ar)
    {
        try
        {
            var state = (BufferHelper?)ar?.AsyncState;
            var bytesRead = state?.NetworkStream.EndRead(ar!);

            // Zero bytes means the remote side closed the stream, so the link is rebuilt.
            if (bytesRead == null || bytesRead == 0)
            {
                Logger.Error("Got Disconnected from " + ConnectionId);
                Reconnect();
                return;
            }

            // ASCII decoding turns any byte above 127 into '?'.
            var message = Encoding.ASCII.GetString(_buffer, 0, bytesRead.Value);
            state.Builder.Append(message);

            _buffer = null;
            _buffer = new byte[_client.ReceiveBufferSize];

            // The builder is cut back to the unparsed tail before the next read is queued with the
            // same state.
            var completeMessage = this.ParseMessage(state.Builder.ToString());

            state.Builder.Clear();
            state.Builder.Append(completeMessage);

            state.NetworkStream.BeginRead(_buffer, 0, _buffer.Length, this.ReadCallback, state);
        }
        catch (IOException exception)
        {
            // An IOException counts as a disconnect and triggers Reconnect. An
            // ObjectDisposedException, such as one after Stop closes the stream under a pending
            // read, is ignored.
            Logger.Error(exception, "Got Disconnected from " + ConnectionId + ": " + exception.Message);
            Reconnect();
        }
        catch (ObjectDisposedException)
        {
            // no-op
        }
        catch (System.Exception ex)
        {
            // Other errors are only logged; no Reconnect follows and no further read is queued
            // here.
            Logger.Error(ex, "Could not Read from Stream: " + ex.Message);
        }
    }

    private void Reconnect()
    {
        // Holding the lock makes Stop and Start one step relative to the delayed retry, which
        // checks _client under the same lock.
        lock (_connectLock)
        {
            this.Stop();
            this.Start();
        }
    }

    /// <summary>
    /// Completes the write begun in Send; an error from EndWrite is only logged.
    /// </summary>
    private void SendDataCallback(IAsyncResult? ar)
    {
        try
        {
            (ar!.AsyncState as NetworkStream)?.EndWrite(ar);
        }
        catch (System.Exception e)
        {
            Logger.Error(e, $"Could not send Data to {ConnectionId}: {Environment.NewLine} {e}");
        }
    }

    private void SetPortAndIpInResponse()
    {
        // Each list is replaced by one entry from the current settings instead of being appended
        // to.
        _connectionResponse.Ips = new List<string> { _connectionInformation.Address };
        _connectionResponse.Ports = new List<string> { _connectionInformation.Port };
    }
}
