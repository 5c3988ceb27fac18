// Stands in for the skating archive web service (an outside HTTP server): serves a zip archive per
// event code on 127.0.0.1 and records the requests it gets.
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SkatingArchiveServer;

/// <summary>
/// Finds a free loopback port by briefly opening a TCP listener on port 0, serves HTTP there,
/// records each request's path and query, and answers with a zip of the files added for the
/// eventCode query value, or a 404 text when there are none.
/// </summary>
public sealed class ArchiveServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly Dictionary<string, Dictionary<string, string>> _archives = new();
    private readonly List<string> _requests = new();

    public ArchiveServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);
        _listener.Start();
        _ = ServeAsync();
    }

    /// <summary>The address to store as SkatingArchiveAddress ("...?"; the code appends the query).</summary>
    public string Address => BaseAddress + "archive?";

    public string BaseAddress { get; }

    /// <summary>The path and query of every request received, in order.</summary>
    public IReadOnlyList<string> Requests
    {
        get { lock (_requests) return _requests.ToList(); }
    }

    /// <summary>Files (name to text) served zipped for the event code.</summary>
    public void AddArchive(string eventCode, Dictionary<string, string> files)
    {
        lock (_archives) _archives[eventCode] = files;
    }

    public void Dispose()
    {
        _listener.Close();
    }

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }

            lock (_requests) _requests.Add(context.Request.Url!.PathAndQuery);
            Answer(context);
        }
    }

    private void Answer(HttpListenerContext context)
    {
        var eventCode = context.Request.QueryString["eventCode"];
        Dictionary<string, string> files;
        lock (_archives) _archives.TryGetValue(eventCode ?? string.Empty, out files);
        byte[] body;
        if (files == null)
        {
            context.Response.StatusCode = 404;
            context.Response.ContentType = "text/plain";
            body = Encoding.UTF8.GetBytes("Unknown event code " + eventCode);
        }
        else
        {
            context.Response.ContentType = "application/zip";
            body = Zip(files);
        }

        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }

    private static byte[] Zip(Dictionary<string, string> files)
    {
        using var stream = new MemoryStream();
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            foreach (var file in files)
            {
                using var writer = new StreamWriter(archive.CreateEntry(file.Key).Open(), new UTF8Encoding(false));
                writer.Write(file.Value);
            }
        }
        return stream.ToArray();
    }
}
