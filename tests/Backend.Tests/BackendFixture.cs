using System.Diagnostics;
using System.Text.Json.Nodes;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.Extensions.Logging.Abstractions;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// Starts the real backend program on 127.0.0.1 (a port the system picks) against the MariaDB that
/// .ci/mariadb.sh starts, with its own settings file and database, and stops it afterwards.
/// </summary>
public sealed class BackendProcess : IAsyncDisposable
{
    private readonly Process _process;
    private readonly List<string> _output = new();

    private BackendProcess(Process process, string settingsFile, string databaseName)
    {
        _process = process;
        SettingsFile = settingsFile;
        DatabaseName = databaseName;
    }

    public string BaseUrl { get; private set; }
    public string DatabaseName { get; }
    public string SettingsFile { get; }
    public string Output { get { lock (_output) return string.Join("\n", _output); } }

    public static string AppDirectory => AppContext.BaseDirectory;

    /// <summary>
    /// Starts the program; <paramref name="changeSettings"/> may alter its settings file first.
    /// With <paramref name="grant"/> (see <see cref="Grant"/>) it starts through the test host
    /// tests/LicensedBackend, which brings the test's own IPermissionManagement; <paramref name="environment"/>
    /// adds variables to the program's environment.
    /// </summary>
    public static async Task<BackendProcess> StartAsync(Action<JsonObject> changeSettings = null, string[] grant = null, IDictionary<string, string> environment = null)
    {
        var databaseName = "melbevex_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var directory = Directory.CreateTempSubdirectory("melbevex-backend-").FullName;
        var settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppDirectory, "MelbeVexSettings.json")))!.AsObject();
        settings["DbName"] = databaseName;
        settings["LogPath"] = Path.Combine(directory, "Logs");
        // No judging system at the default 127.0.0.1:1008 (the Simulator test listens there); the
        // Expert test saves its stand-in's address.
        settings["ExpertServerAddress"] = "";
        changeSettings?.Invoke(settings);
        var settingsFile = Path.Combine(directory, "MelbeVexSettings.json");
        File.WriteAllText(settingsFile, settings.ToJsonString());

        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = directory,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        psi.ArgumentList.Add(Path.Combine(AppDirectory, grant == null ? "MelbeVex.Backend.AutoStart.dll" : "LicensedBackend.dll"));
        foreach (var arg in grant ?? [])
            psi.ArgumentList.Add(arg);
        // Port 0: the program binds a port of its own, so two backends never share one.
        psi.ArgumentList.Add("--urls=http://127.0.0.1:0");
        psi.ArgumentList.Add("--SettingsFile=" + settingsFile);
        psi.Environment["PATH"] = Path.Combine(AppDirectory, "stubs-cmd") + ":" + Environment.GetEnvironmentVariable("PATH");
        // No file watchers on the settings: many backends run at once and inotify instances are few.
        psi.Environment["DOTNET_hostBuilder__reloadConfigOnChange"] = "false";
        foreach (var variable in environment ?? new Dictionary<string, string>())
            psi.Environment[variable.Key] = variable.Value;

        var backend = new BackendProcess(Process.Start(psi)!, settingsFile, databaseName);
        backend._process.OutputDataReceived += (_, e) => backend.Collect(e.Data);
        backend._process.ErrorDataReceived += (_, e) => backend.Collect(e.Data);
        backend._process.BeginOutputReadLine();
        backend._process.BeginErrorReadLine();
        await backend.WaitUntilListeningAsync();
        return backend;
    }

    /// <summary>The test host's arguments that grant a user mode and features.</summary>
    public static string[] Grant(UserMode mode, params PermissionForFeature[] features) =>
        ["--grant-mode=" + mode, "--grant=" + string.Join(",", features)];

    /// <summary>A client as the user interface builds it, on ServiceContracts' ServiceFactory.</summary>
    public ServiceFactory CreateClient(string clientId = "UI")
    {
        return new ServiceFactory(NullLoggerProvider.Instance, BaseUrl, clientId, "Backend.Tests", false);
    }

    public static async Task<IHubProxy> ConnectedAsync(IHubProxy hub)
    {
        for (var i = 0; i < 300 && !hub.IsConnected; i++)
            await Task.Delay(100);
        Assert.True(hub.IsConnected, $"{hub.HubName} did not connect.");
        return hub;
    }

    public async Task<string> GetAsync(string path)
    {
        using var http = new HttpClient();
        return await http.GetStringAsync(BaseUrl + path);
    }

    public async ValueTask DisposeAsync()
    {
        if (!_process.HasExited)
        {
            _process.Kill();
            await _process.WaitForExitAsync();
        }
        _process.Dispose();
        MariaDb("DROP DATABASE IF EXISTS `" + DatabaseName + "`");
        Directory.Delete(Path.GetDirectoryName(SettingsFile)!, true);
    }

    /// <summary>Runs SQL as the settings file's user through the mariadb client.</summary>
    public static string MariaDb(string sql)
    {
        var psi = new ProcessStartInfo("mariadb") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        foreach (var arg in new[] { "--protocol=TCP", "-h127.0.0.1", "-umelbevex", "-N", "-B", "-e", sql })
            psi.ArgumentList.Add(arg);
        psi.Environment["MYSQL_PWD"] = "melbevex";
        using var process = Process.Start(psi)!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    private void Collect(string line)
    {
        if (line != null)
            lock (_output) _output.Add(line);
    }

    /// <summary>Waits for the program's own "Now listening on:" line and takes its address.</summary>
    private async Task WaitUntilListeningAsync()
    {
        const string listening = "Now listening on: ";
        for (var i = 0; i < 1200; i++)
        {
            string line;
            lock (_output) line = _output.FirstOrDefault(l => l.Contains(listening));
            if (line != null)
            {
                BaseUrl = line.Substring(line.IndexOf(listening) + listening.Length).Trim();
                return;
            }
            if (_process.HasExited)
                throw new InvalidOperationException("The backend stopped:\n" + Output);
            await Task.Delay(100);
        }
        throw new TimeoutException("The backend did not start:\n" + Output);
    }
}

/// <summary>One backend for the tests of the collection, which run one after the other.</summary>
public sealed class BackendFixture : IAsyncLifetime
{
    public BackendProcess Backend { get; private set; }
    public ServiceFactory Client { get; private set; }

    public async Task InitializeAsync()
    {
        Backend = await BackendProcess.StartAsync();
        Client = Backend.CreateClient();
    }

    public async Task DisposeAsync()
    {
        await Client.DisposeAsync();
        await Backend.DisposeAsync();
    }
}

[CollectionDefinition("Backend")]
public class BackendCollection : ICollectionFixture<BackendFixture>
{
}
