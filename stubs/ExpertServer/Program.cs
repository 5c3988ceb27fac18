// Stands in for the outside judging system that MelbeVex.ExpertLegacy talks to over TCP:
// listens on 127.0.0.1, answers the keep-alive "?" with "!", prints every received CRLF line as
// "RECV <line>" (and appends it to --log if given), and sends every line read from stdin to all
// connected clients. Usage: ExpertServer [--port N] [--log file]; port 0 picks a free port, which
// is printed as "PORT <n>".
using System.Net;
using System.Net.Sockets;
using System.Text;

var port = 0;
string logFile = null;
for (var i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    if (args[i] == "--log") logFile = args[i + 1];
}

var clients = new List<NetworkStream>();
var gate = new object();
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("PORT " + ((IPEndPoint)listener.LocalEndpoint).Port);

void Record(string line)
{
    lock (gate)
    {
        Console.WriteLine("RECV " + line);
        if (logFile != null) File.AppendAllText(logFile, line + Environment.NewLine);
    }
}

void Send(NetworkStream stream, string line)
{
    var bytes = Encoding.ASCII.GetBytes(line + "\r\n");
    try { stream.Write(bytes, 0, bytes.Length); } catch (IOException) { } catch (ObjectDisposedException) { }
}

async Task Serve(TcpClient client)
{
    using var stream = client.GetStream();
    lock (gate) { clients.Add(stream); Console.WriteLine("CONNECTED"); }
    var pending = new StringBuilder();
    var buffer = new byte[4096];
    try
    {
        int read;
        while ((read = await stream.ReadAsync(buffer)) > 0)
        {
            pending.Append(Encoding.ASCII.GetString(buffer, 0, read));
            string text;
            int end;
            while ((end = (text = pending.ToString()).IndexOf("\r\n", StringComparison.Ordinal)) >= 0)
            {
                var line = text.Substring(0, end);
                pending.Remove(0, end + 2);
                Record(line);
                if (line == "?") Send(stream, "!");
            }
        }
    }
    catch (IOException) { }
    lock (gate) { clients.Remove(stream); Console.WriteLine("DISCONNECTED"); }
}

_ = Task.Run(async () =>
{
    while (true)
    {
        var client = await listener.AcceptTcpClientAsync();
        _ = Serve(client);
    }
});

string input;
while ((input = Console.ReadLine()) != null)
{
    lock (gate)
    {
        foreach (var stream in clients) Send(stream, input);
    }
}

// stdin closed: keep serving until the process is stopped.
await Task.Delay(Timeout.Infinite);
