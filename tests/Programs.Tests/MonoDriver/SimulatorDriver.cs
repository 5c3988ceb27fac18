// Runs the simulator's view model under Mono (net48 build, where Thread.Abort works) and talks to
// its server as the backend's Expert client would. Started by SimulatorReplayTests inside a new
// network namespace, so the server (it listens on all addresses) is reachable on 127.0.0.1 only.
// Usage: mono SimulatorDriver.exe <folder with 00.tlo and 01.tlo> <delay ms> <lines to read> [stop]
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Simulator.Helpers;
using Simulator.ViewModels;

internal static class SimulatorDriver
{
    private static int Main(string[] args)
    {
        var viewModel = new SimulatorViewModel();
        viewModel.Delay = int.Parse(args[1]);
        viewModel.FileName = Path.Combine(args[0], "00.tlo");
        viewModel.NextFile.Execute();
        Console.WriteLine("FILE " + Path.GetFileName(viewModel.FileName));

        var client = new TcpClient();
        for (var i = 0; !client.Connected && i < 50; i++)
        {
            try { client.Connect("127.0.0.1", 1008); }
            catch (SocketException) { Thread.Sleep(100); }
        }
        for (var i = 0; viewModel.ConnectionState != "Client Connected" && i < 50; i++)
            Thread.Sleep(100);
        Console.WriteLine("STATE " + viewModel.ConnectionState);

        var reader = new StreamReader(client.GetStream());
        client.ReceiveTimeout = 5000;
        viewModel.Play.Execute();
        for (var i = 0; i < int.Parse(args[2]); i++)
            Console.WriteLine("RECV " + reader.ReadLine());

        if (args.Length > 3 && args[3] == "stop")
        {
            viewModel.Stop.Execute();
            client.ReceiveTimeout = 1500;
            try { Console.WriteLine("AFTERSTOP " + (reader.ReadLine() ?? "none")); }
            catch (IOException) { Console.WriteLine("AFTERSTOP none"); }
        }
        else
        {
            for (var i = 0; !viewModel.Text.Contains("Simulation completed.") && i < 50; i++)
                Thread.Sleep(100);
        }

        Console.WriteLine("TEXT " + viewModel.Text.Replace(Environment.NewLine, "|"));
        Messenger.Invoke("close");
        return 0;
    }
}
