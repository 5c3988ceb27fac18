// Stands in for the outside broadcast data service (an outside TCP server) that the backend's
// feed clients connect to: listens on 127.0.0.1, records every STX/ETX framed message and answers
// the keep-alive "?" with "!". Messages can also be pushed to the connected clients.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace WelvitorServer;

public sealed class FramedTcpServer : IDisposable
{
    private const char Stx = '\u0002';
    private const char Etx = '\u0003';
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly List<string> _messages = new();
    private readonly List<TcpClient> _clients = new();

    public FramedTcpServer()
    {
        // Code page 1252 is what the broadcast client writes in.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = AcceptAsync();
    }

    public string Address => "127.0.0.1";

    public int Port { get; }

    public int ConnectionCount { get { lock (_clients) return _clients.Count; } }

    /// <summary>Every message received, without its frame and without keep-alives, in order.</summary>
    public IReadOnlyList<string> Messages
    {
        get { lock (_messages) return _messages.ToList(); }
    }

    /// <summary>Waits until a message matching <paramref name="match"/> has come, or the time is up.</summary>
    public async Task<string> WaitForAsync(Func<string, bool> match, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < end)
        {
            var found = Messages.FirstOrDefault(match);
            if (found != null)
                return found;
            await Task.Delay(100);
        }
        return null;
    }

    /// <summary>Sends one framed message to every connected client.</summary>
    public void Push(string message)
    {
        var bytes = Encoding.UTF8.GetBytes(Stx + message + Etx);
        lock (_clients)
        {
            foreach (var client in _clients)
                client.GetStream().Write(bytes);
        }
    }

    public void Dispose()
    {
        _listener.Stop();
        lock (_clients)
        {
            foreach (var client in _clients)
                client.Dispose();
        }
    }

    private async Task AcceptAsync()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            lock (_clients) _clients.Add(client);
            _ = ReadAsync(client);
        }
    }

    private async Task ReadAsync(TcpClient client)
    {
        var stream = client.GetStream();
        var buffer = new byte[8192];
        var text = new StringBuilder();
        var encoding = Encoding.GetEncoding(1252);
        try
        {
            int read;
            while ((read = await stream.ReadAsync(buffer)) > 0)
            {
                text.Append(encoding.GetString(buffer, 0, read));
                var all = text.ToString();
                int end;
                while ((end = all.IndexOf(Etx)) >= 0)
                {
                    var message = all.Substring(0, end).TrimStart(Stx);
                    all = all.Substring(end + 1);
                    if (message == "?")
                    {
                        var reply = encoding.GetBytes(Stx + "!" + Etx);
                        await stream.WriteAsync(reply);
                    }
                    else
                    {
                        lock (_messages) _messages.Add(message);
                    }
                }
                text.Clear().Append(all);
            }
        }
        catch (Exception)
        {
            // The backend closed the link.
        }
    }
}
