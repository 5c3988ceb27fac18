using System.Drawing;
using System.IO.Ports;
using LedDevice;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Led;
using MelbeVex.Settings.Configuration;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Led;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The LED (part 023): LedHub keeps the colour in the settings and writes "WR ..." frames to the
/// serial port, here a pseudo-terminal whose other end the stand-in in stubs/LedDevice reads.
/// </summary>
[Collection("Backend")]
public class LedTests
{
    private readonly BackendFixture _fixture;

    public LedTests(BackendFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<IHubProxy> Hub() => BackendProcess.ConnectedAsync(_fixture.Client.GetLedHub());

    [Fact]
    public async Task The_led_colour_is_saved_in_the_settings_and_read_back()
    {
        var hub = await Hub();

        await hub.Invoke<Response>("SaveLedColor", new SaveLedColorRequest { LedColor = Color.FromArgb(255, 0, 30) });
        var read = await hub.Invoke<GetLedColorResponse>("GetLedColor", new Request());

        Assert.Equal((255, 0, 30), (read.LedColor.R, read.LedColor.G, read.LedColor.B));
        Assert.Contains("\"LedColor\": \"255,0,30\"", File.ReadAllText(_fixture.Backend.SettingsFile));
    }

    [Fact]
    public async Task Without_a_licence_the_led_port_is_not_opened()
    {
        using var device = new Device();
        var hub = await Hub();

        await hub.Invoke<ComConnectionResponse>("SaveComConnectionSettings", new ComConnectionRequest { Connection = new ComConnectionInformation { PortName = device.PortName, BaudRate = 9600 } });
        await hub.Invoke<Response>("SaveLedColor", new SaveLedColorRequest { LedColor = Color.FromArgb(10, 20, 30) });
        await hub.Invoke<Response>("SwitchOnLed", new Request());

        Assert.False(await device.WaitForAsync("WR", TimeSpan.FromSeconds(3)));
        var settings = await hub.Invoke<ComConnectionResponse>("GetComConnectionSettings", new Request());
        Assert.Equal(device.PortName, settings.Connection.PortName);
    }

    /// <summary>
    /// Begins behind the licence check: the port is opened here, as the backend opens it in a
    /// licensed mode, and LedHub sends through it.
    /// </summary>
    [Fact]
    public async Task Switching_the_led_on_and_off_writes_colour_frames_to_the_serial_port()
    {
        using var device = new Device();
        using var port = new OpenedPort(device.PortName);
        var settingsFile = Path.Combine(Directory.CreateTempSubdirectory("led-settings-").FullName, "MelbeVexSettings.json");
        File.WriteAllText(settingsFile, "{ \"LedColor\": \"255,0,30\" }");
        var hub = new LedHub(new EventAggregator()) { ConfigurationHelper = new ConfigurationHelper(settingsFile), Sender = port };

        hub.SwitchOnLed(new Request());
        Assert.True(await device.WaitForAsync("WR 00 64 01 30\r", TimeSpan.FromSeconds(5)), device.Received);
        hub.SwitchOffLed(new Request());
        Assert.True(await device.WaitForAsync("WR 00 01 01 01\r", TimeSpan.FromSeconds(5)), device.Received);
    }

    private sealed class OpenedPort : ILedComPort, IDisposable
    {
        private readonly SerialPort _port;

        public OpenedPort(string portName)
        {
            _port = new SerialPort(portName, 9600);
            _port.Open();
        }

        public IList<string> GetAvailablePortNames() => [_port.PortName];

        public void Send(string message) => _port.Write(message);

        public void Dispose() => _port.Dispose();
    }
}
