/*
 * Checks LedHub: the colour round-trips through the settings file, and colour frames reach the
 * serial port only in the Olympic user mode. The shared fixture is not Olympic, so switching on
 * writes nothing even though the port settings are saved. LedStartTests start an Olympic backend
 * and retry switching on, because the saved port is reopened in the background. Device exposes the
 * port name, awaits a given text with a timeout returning whether it arrived, and reports what it
 * received.
 */
using System.Drawing;
using LedDevice;
using MelbeVex.Infrastructure.Common.Permissions;
using ServiceContracts;
using ServiceContracts.Led;
using ServiceContracts.SignalR;
using Xunit;

namespace Backend.Tests.Outputs;

/// <summary>
/// The LED (MelbeVex.Led): LedHub keeps the colour in the settings and writes "WR ..." frames to the
/// serial port, here a pseudo-terminal whose other end the stand-in in stubs/LedDevice reads. The
/// port is opened only in the Olympic user mode.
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

        // FromArgb with three arguments sets full alpha, and only the R, G and B values are
        // compared below.
        await hub.Invoke<Response>("SaveLedColor", new SaveLedColorRequest { LedColor = Color.FromArgb(255, 0, 30) });
        var read = await hub.Invoke<GetLedColorResponse>("GetLedColor", new Request());

        Assert.Equal((255, 0, 30), (read.LedColor.R, read.LedColor.G, read.LedColor.B));
        // The settings file keeps the colour as "R,G,B".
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

        // No text containing "WR" may arrive within 3 s.
        Assert.False(await device.WaitForAsync("WR", TimeSpan.FromSeconds(3)));
        var settings = await hub.Invoke<ComConnectionResponse>("GetComConnectionSettings", new Request());
        // The port name is still saved and read back even though the port is never opened.
        Assert.Equal(device.PortName, settings.Connection.PortName);
    }
}

public class LedStartTests
{
    [Fact]
    public async Task In_the_olympic_mode_switching_the_led_on_and_off_writes_colour_frames_to_the_saved_port()
    {
        using var device = new Device();
        // The Olympic mode alone, with no feature grants.
        await using var backend = await BackendProcess.StartAsync(grant: BackendProcess.Grant(UserMode.Olympic));
        var hub = await BackendProcess.ConnectedAsync(backend.CreateClient().GetLedHub());

        await hub.Invoke<ComConnectionResponse>("SaveComConnectionSettings", new ComConnectionRequest { Connection = new ComConnectionInformation { PortName = device.PortName, BaudRate = 9600 } });
        await hub.Invoke<Response>("SaveLedColor", new SaveLedColorRequest { LedColor = Color.FromArgb(255, 0, 30) });
        // The saved port is reopened on a background thread.
        var switchedOn = false;
        // Up to 10 attempts of about 1 s each, since a SwitchOnLed sent before the port reopens
        // writes nothing.
        for (var i = 0; i < 10 && !switchedOn; i++)
        {
            await hub.Invoke<Response>("SwitchOnLed", new Request());
            // Matches this exact frame, including its carriage-return terminator.
            switchedOn = await device.WaitForAsync("WR 00 64 01 30\r", TimeSpan.FromSeconds(1));
        }
        await hub.Invoke<Response>("SwitchOffLed", new Request());

        // Passes everything the device received as the failure message.
        Assert.True(switchedOn, device.Received);
        // Switching off must write its own frame within 5 s.
        Assert.True(await device.WaitForAsync("WR 00 01 01 01\r", TimeSpan.FromSeconds(5)), device.Received);
    }
}
