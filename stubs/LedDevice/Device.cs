// Stands in for the LED device on a serial port (outside hardware): a socat pseudo-terminal pair;
// PortName is the end the backend opens, and every byte written there is recorded here.
using System.Diagnostics;
using System.Text;

namespace LedDevice;

public sealed class Device : IDisposable
{
    private readonly Process _socat;
    private readonly string _directory;
    private readonly StringBuilder _received = new();
    private readonly FileStream _deviceEnd;
    private readonly Task _reading;

    public Device()
    {
        _directory = Directory.CreateTempSubdirectory("led-device-").FullName;
        PortName = Path.Combine(_directory, "port");
        var devicePath = Path.Combine(_directory, "device");
        var psi = new ProcessStartInfo("socat") { UseShellExecute = false, RedirectStandardError = true };
        foreach (var arg in new[] { "-d", "-d", $"pty,raw,echo=0,link={PortName}", $"pty,raw,echo=0,link={devicePath}" })
            psi.ArgumentList.Add(arg);
        _socat = Process.Start(psi)!;
        _socat.ErrorDataReceived += (_, _) => { };
        _socat.BeginErrorReadLine();
        for (var i = 0; i < 100 && !(File.Exists(PortName) && File.Exists(devicePath)); i++)
            Thread.Sleep(50);
        if (!File.Exists(devicePath))
            throw new InvalidOperationException("socat did not make the pseudo-terminal pair.");
        _deviceEnd = new FileStream(devicePath, FileMode.Open, FileAccess.Read);
        _reading = Task.Run(ReadAsync);
    }

    /// <summary>The serial port name to give the backend (a pseudo-terminal path).</summary>
    public string PortName { get; }

    /// <summary>All text received so far.</summary>
    public string Received
    {
        get { lock (_received) return _received.ToString(); }
    }

    /// <summary>Waits until the received text contains <paramref name="text"/>, or the time is up.</summary>
    public async Task<bool> WaitForAsync(string text, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < end)
        {
            if (Received.Contains(text))
                return true;
            await Task.Delay(100);
        }
        return Received.Contains(text);
    }

    public void Dispose()
    {
        if (!_socat.HasExited)
            _socat.Kill();
        _socat.WaitForExit();
        _socat.Dispose();
        _deviceEnd.Dispose();
        Directory.Delete(_directory, true);
    }

    private async Task ReadAsync()
    {
        var buffer = new byte[256];
        try
        {
            int read;
            while ((read = await _deviceEnd.ReadAsync(buffer)) > 0)
            {
                lock (_received) _received.Append(Encoding.ASCII.GetString(buffer, 0, read));
            }
        }
        catch (Exception)
        {
            // The pair is gone (socat stopped).
        }
    }
}
