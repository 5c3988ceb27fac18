// Stands in for the national federation's REST API (an outside HTTP service): serves on 127.0.0.1
// the competition, categories, segments, competitors and people it is given as JSON, answers 401
// to a request without the expected X-Api-Key, and records the chunked results uploads it gets.
using System.IO.Compression;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace LanrotroServer;

public sealed class LanrotroApiServer : IAsyncDisposable
{
    private readonly WebApplication _app;
    private readonly Dictionary<string, string> _documents = new();
    private readonly Dictionary<string, SortedDictionary<int, byte[]>> _chunks = new();
    private readonly List<string> _requests = new();
    private readonly List<string> _results = new();

    private LanrotroApiServer(string apiKey)
    {
        ApiKey = apiKey;
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        _app = builder.Build();
        _app.Run(AnswerAsync);
    }

    /// <summary>The key a request must carry in X-Api-Key.</summary>
    public string ApiKey { get; }

    /// <summary>The address to store as LanrotroApiBaseUrl.</summary>
    public string BaseAddress { get; private set; }

    /// <summary>Method and path of every request received, in order.</summary>
    public IReadOnlyList<string> Requests
    {
        get { lock (_requests) return _requests.ToList(); }
    }

    /// <summary>The JSON files of every completed results upload (all chunks received), in order.</summary>
    public IReadOnlyList<string> Results
    {
        get { lock (_results) return _results.ToList(); }
    }

    public static async Task<LanrotroApiServer> StartAsync(string apiKey)
    {
        var server = new LanrotroApiServer(apiKey);
        await server._app.StartAsync();
        var address = server._app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        server.BaseAddress = address.TrimEnd('/');
        return server;
    }

    /// <summary>Serves <paramref name="json"/> for GET on <paramref name="path"/>, e.g. "/api/competition/people".</summary>
    public void Serve(string path, string json)
    {
        lock (_documents) _documents[path] = json;
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
    }

    private async Task AnswerAsync(HttpContext context)
    {
        var path = context.Request.Path.Value ?? string.Empty;
        lock (_requests) _requests.Add(context.Request.Method + " " + path);

        if (!string.Equals(context.Request.Headers["X-Api-Key"].ToString(), ApiKey, StringComparison.Ordinal))
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            await context.Response.WriteAsync("Invalid API key");
            return;
        }

        if (HttpMethods.IsPost(context.Request.Method) && path == "/api/competition/results/upload")
        {
            await ReceiveChunkAsync(context);
            return;
        }

        string json = null;
        if (HttpMethods.IsGet(context.Request.Method))
        {
            lock (_documents) _documents.TryGetValue(path, out json);
        }

        if (json == null)
        {
            context.Response.StatusCode = StatusCodes.Status404NotFound;
            return;
        }

        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync(json);
    }

    private async Task ReceiveChunkAsync(HttpContext context)
    {
        var form = await context.Request.ReadFormAsync();
        var file = form.Files["Chunk"];
        if (file == null || !int.TryParse(form["ChunkIndex"], out var index) || !int.TryParse(form["TotalChunks"], out var total))
        {
            context.Response.StatusCode = StatusCodes.Status400BadRequest;
            return;
        }

        using var buffer = new MemoryStream();
        await file.CopyToAsync(buffer);
        string fileId = form["FileId"];
        byte[] whole = null;
        lock (_chunks)
        {
            if (!_chunks.TryGetValue(fileId, out var parts))
                _chunks[fileId] = parts = new SortedDictionary<int, byte[]>();
            parts[index] = buffer.ToArray();
            if (parts.Count == total)
            {
                whole = parts.Values.SelectMany(part => part).ToArray();
                _chunks.Remove(fileId);
            }
        }

        if (whole != null)
        {
            using var archive = new ZipArchive(new MemoryStream(whole), ZipArchiveMode.Read);
            foreach (var entry in archive.Entries)
            {
                using var reader = new StreamReader(entry.Open(), Encoding.UTF8);
                var text = await reader.ReadToEndAsync();
                lock (_results) _results.Add(text);
            }
        }

        context.Response.ContentType = "application/json";
        await context.Response.WriteAsync("{\"received\":" + index + "}");
    }
}
